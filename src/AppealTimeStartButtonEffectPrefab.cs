/*
 * Names the prefab asset "AppealTimeStartButtonEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeStartButtonEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeStartButtonEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
