/*
 * Names the prefab asset "EventAppealTimeResultExcellent.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class EventAppealTimeResultExcellentPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeResultExcellent.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
