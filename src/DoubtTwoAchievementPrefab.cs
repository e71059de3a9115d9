/*
 * Names the prefab asset "DoubtTwoAchievement.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class DoubtTwoAchievementPrefab : AbstractVFResource
{
    private const string PrefabName = "DoubtTwoAchievement.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
