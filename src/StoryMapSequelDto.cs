/*
 * Holds the data for one story on a sequel event story map: ids, episode name, asset names for the
 * chess piece and buttons, achievement rank and early-clear bonus messages, popup template and
 * image data, and play-state flags.
 */
using LANNEZO.Core;

public class StoryMapSequelDto
{
    public int SequelEventId { get; set; }
    public string EpisodeName { get; set; }
    public int StoryId { get; set; }
    public int FirstStoryId { get; set; }
    public int CharaRootSelectStoryId { get; set; }
    public string ChessPieceOn { get; set; }
    public string ChessPieceOff { get; set; }
    public string ReadStoryButton { get; set; }
    public string StoryInfoButton { get; set; }
    public string JumpCharaRootButton { get; set; }
    public AchievementRank Rank { get; set; }
    public IVFTexture RankImage { get; set; }
    public IVFMessage FirstEarlyClearBonus { get; set; }
    public IVFMessage SecondEarlyClearBonus { get; set; }
    //Popup
    public string ExplainTemplateFileName { get; set; }
    public string StartTemplateFileName { get; set; }
    public IVFTexture AchievementPopupImage { get; set; }
    /// <summary>
    /// The state flags are independent booleans set by callers; nothing here keeps them consistent
    /// with each other.
    /// </summary>
    public bool IsPlayable { get; set; }
    public bool IsPlaying { get; set; }
    public bool IsCleared { get; set; }
    public bool IsEntry { get; set; }
    public bool IsRootRelease { get; set; }
    public IVFTexture BgEventStoryMapPopup { get; set; }
}
