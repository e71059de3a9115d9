/*
 * Names the prefab asset "AppealTimeMultiStartButtonEffect.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeMultiStartButtonEffectPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeMultiStartButtonEffect.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
