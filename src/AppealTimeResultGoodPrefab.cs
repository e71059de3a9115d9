/*
 * Names the prefab asset "AppealTimeResultGood.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class AppealTimeResultGoodPrefab : AbstractVFResource
{
    private const string PrefabName = "AppealTimeResultGood.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
