/*
 * Names the prefab asset "JudgeStoryCommentGood.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeStoryCommentGoodPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeStoryCommentGood.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
