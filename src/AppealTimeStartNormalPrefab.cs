/*
 * Names the prefab asset "AppealTimeStartNormal.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeStartNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeStartNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
