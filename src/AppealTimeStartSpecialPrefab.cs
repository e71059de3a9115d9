/*
 * Names the prefab asset "AppealTimeStartSpecial.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeStartSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeStartSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
