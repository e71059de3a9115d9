/*
 * Names the prefab asset "EventAppealTimeStartSpecial.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class EventAppealTimeStartSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeStartSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
