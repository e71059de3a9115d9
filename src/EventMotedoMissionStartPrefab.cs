/*
 * Names the prefab asset "EventMotedoMissionStart.prefab", located in the prefab resource
 * directory, for AbstractVFResource.
 */
using LANNEZO.Core;

public class EventMotedoMissionStartPrefab : AbstractVFResource
{
    private const string PrefabName = "EventMotedoMissionStart.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
