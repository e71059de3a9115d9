/*
 * Downloadable textures shared by the event achievement and result judge scenes, each built once
 * as a static DlTexture from its file name.
 */
using LANNEZO.Core;

public class EventAchievementTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_event_common.png");
    public static readonly IVFTexture PopupBase = new DlTexture("bg_event_achievement_result_base.png");
    public static readonly IVFTexture NextButton = new DlTexture("button_event_get_otokofile_next.png");
    public static readonly IVFTexture EndDetailButton = new DlTexture("button_event_achievement_end_judge_detail.png");
    public static readonly IVFTexture PopupBg = new DlTexture("object_eventresultjudge_frame.png");
}
