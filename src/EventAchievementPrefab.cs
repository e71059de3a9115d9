/*
 * Names the prefab asset "EventAchievement.prefab", located in the prefab resource directory, for
 * AbstractVFResource.
 */
using LANNEZO.Core;

public class EventAchievementPrefab : AbstractVFResource
{
    private const string PrefabName = "EventAchievement.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
