/*
 * Names the prefab asset "EventAppealTimeResultGood.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventAppealTimeResultGoodPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeResultGood.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
