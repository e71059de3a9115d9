/*
 * Names the prefab asset "JudgeStoryCommentBad.prefab", located in the prefab resource directory,
 * for AbstractVFResource.
 */
using LANNEZO.Core;

public class JudgeStoryCommentBadPrefab : AbstractVFResource
{
    private const string PrefabName = "JudgeStoryCommentBad.prefab";

    protected override string Name
    {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.Prefab; }
    }
}
