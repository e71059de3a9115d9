/*
 * Names the prefab asset "EventAppealTimeSelectNormal.prefab", located in the prefab resource
 * directory, for the AbstractVFResource base.
 */
using LANNEZO.Core;

public class EventAppealTimeSelectNormalPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAppealTimeSelectNormal.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
