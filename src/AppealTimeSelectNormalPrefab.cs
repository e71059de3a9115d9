/*
 * Names the prefab asset "AppealTimeSelectNormal.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeSelectNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeSelectNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
