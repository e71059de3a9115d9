/*
 * Names the prefab asset "EventMotedoMissionClear.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventMotedoMissionClearPrefab : AbstractVFResource
{
    private const string PrefabName = "EventMotedoMissionClear.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
