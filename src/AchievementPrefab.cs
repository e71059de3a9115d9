using LANNEZO.Core;

/// <summary>
/// Points the resource base at Achievement.prefab in the prefab directory.
/// </summary>
public class AchievementPrefab : AbstractVFResource
{
    private const string PrefabName = "Achievement.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
