/*
 * Holds the story map doubt-part textures as static readonly descriptors, each created once during
 * type initialization and shared by every caller. Most are DlTexture objects given only a file
 * name; four are VFTexture objects that also name ResourceDirectory.StoryMapTexture. Callers
 * reference these fields instead of repeating file names, so editing a name here changes it
 * everywhere it is used.
 */
using LANNEZO.Core;

public static class StoryMapDoubtPartTexture
{
    /// <summary>
    /// Static readonly: the field cannot be reassigned after type initialization.
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_storymap_doubt.png");
    public static readonly IVFTexture ChessBoard = new DlTexture("object_storymap_base.png");
    public static readonly IVFTexture Goal = new DlTexture("object_storymap_goal.png");
    public static readonly IVFTexture GoalOpen = new DlTexture("object_storymap_goal_open.png");
    public static readonly IVFTexture TopBlur = new DlTexture("object_storymap_blur.png");
    public static readonly IVFTexture UpArrow = new DlTexture("object_storymap_guide_up.png");
    public static readonly IVFTexture DownArrow = new DlTexture("object_storymap_guide_down.png");
    public static readonly IVFTexture ReadBackground = new DlTexture("object_storymap_button_base.png");
    public static readonly IVFTexture ReadEndButton = new DlTexture("button_storymap_start_end.png");
    public static readonly IVFTexture NextLoveStoryButton = new DlTexture("button_storymap_next_lovepart.png");
    /// <summary>
    /// Unlike the DlTexture fields above, these take a directory as well as a file name.
    /// </summary>
    public static readonly IVFTexture NextDoubtTwoButton = new VFTexture("d2_button_storymap_go_doubt_two.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture DoubtSelectButton = new VFTexture("button_storymap_go_doubt_other.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture TutorialMask = new DlTexture("d2_object_tutorial_button_mask_storymap.png");
    public static readonly IVFTexture NewIcon = new DlTexture("object_storymap_end_new_icon.png");

    /// <summary>
    /// Rank and ending textures: four rank letters, then an on and off pair for each of four ending
    /// buttons.
    /// </summary>
    public static readonly IVFTexture ExplainEndButton = new DlTexture("button_storymap_explain_end.png");
    public static readonly IVFTexture RankS = new DlTexture("object_storymap_rank_s.png");
    public static readonly IVFTexture RankA = new DlTexture("object_storymap_rank_a.png");
    public static readonly IVFTexture RankB = new DlTexture("object_storymap_rank_b.png");
    public static readonly IVFTexture RankC = new DlTexture("object_storymap_rank_c.png");
    /// <summary>
    /// Each ending has an On/Off pair, so adding an ending means adding both fields.
    /// </summary>
    public static readonly IVFTexture TrueEndButtonOn = new DlTexture("button_storymap_end_true_on.png");
    public static readonly IVFTexture TrueEndButtonOff = new DlTexture("button_storymap_end_true_off.png");
    public static readonly IVFTexture SecretEndButtonOn = new DlTexture("button_storymap_end_secret_on.png");
    public static readonly IVFTexture SecretEndButtonOff = new DlTexture("button_storymap_end_secret_off.png");
    public static readonly IVFTexture LoveEndButtonOn = new DlTexture("button_storymap_end_love_on.png");
    public static readonly IVFTexture LoveEndButtonOff = new DlTexture("button_storymap_end_love_off.png");
    public static readonly IVFTexture DameoEndButtonOn = new DlTexture("button_storymap_end_dameo_on.png");
    public static readonly IVFTexture DameoEndButtonOff = new DlTexture("button_storymap_end_dameo_off.png");
    public static readonly IVFTexture RankHeartQuestionButton = new VFTexture("button_storymap_rank_question.png", ResourceDirectory.StoryMapTexture);

    /// <summary>
    /// Loaded from the same StoryMapTexture directory as the other VFTexture fields.
    /// </summary>
    public static readonly IVFTexture PlayStatusBase = new VFTexture("object_storymap_playstatus_base.png", ResourceDirectory.StoryMapTexture);
}
