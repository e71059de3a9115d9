/*
 * Names the prefab asset "EventAppealTimeSelectSpecial.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class EventAppealTimeSelectSpecialPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeSelectSpecial.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
