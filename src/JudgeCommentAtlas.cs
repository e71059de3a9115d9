/*
 * Exposes six sprites from one atlas named JudgeCommentAtlas in the JudgeComment directory: good
 * and bad comment images, plus selected and unselected good and bad icons, each looked up once
 * during static initialization.
 */
using LANNEZO.Core;

public class JudgeCommentAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "JudgeCommentAtlas";
    /// <summary>
    /// This must stay above the sprite fields, because static initializers run in textual order and
    /// each sprite field calls GetSprite on this instance.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new JudgeCommentAtlas();

    public static readonly IVFSprite GoodComment = ResourceAtlas.GetSprite("object_judge_comment_good");
    public static readonly IVFSprite BadComment = ResourceAtlas.GetSprite("object_judge_comment_bad");
    public static readonly IVFSprite SelectGoodIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_good");
    public static readonly IVFSprite SelectBadIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_bad");
    public static readonly IVFSprite NotSelectGoodIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_good_off");
    public static readonly IVFSprite NotSelectBadIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_bad_off");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.JudgeComment; }
    }
}
