/*
 * Names the prefab asset "EventAppealTimeStartNormal.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventAppealTimeStartNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeStartNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
