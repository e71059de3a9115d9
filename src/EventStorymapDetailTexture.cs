/*
 * Static downloadable textures for the story map detail screens: a question icon, the early clear
 * reward caption and the background for the popup of ungained files, each created once.
 */
using LANNEZO.Core;

public class EventStorymapDetailTexture
{
    /// <summary>
    /// ハートの説明アイコン
    /// </summary>
    public static readonly IVFTexture RankHeartQuestionButton = new DlTexture("button_event_storymap_detail_question.png");
    /// <summary>
    /// 早期クリア達成報酬のキャプション
    /// </summary>
    public static readonly IVFTexture EarlyClearRewardCaption = new DlTexture("object_event_storymap_detail_caption_early_clear_reward.png");
    /// <summary>
    /// 未開放漢ファイルポップアップで使うための背景
    /// </summary>
    public static readonly IVFTexture UngainOtokofilePopupBackground = new DlTexture("bg_ungain_otokofile_popup.png");
}
