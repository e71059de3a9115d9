/*
 * Lists the downloadable textures for the event my-page, each a DlTexture keyed by its file name
 * and held in a static field that the scene and builders share.
 */
using LANNEZO.Core;

public class EventMypageTexture
{
    /// <summary>
    /// Each texture object is created once when the class initializes and is then shared by every
    /// builder that refers to it.
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_event_mypage.png");
    public static readonly IVFTexture StartButton = new DlTexture("button_event_start.png");
    public static readonly IVFTexture AppealTime = new DlTexture("button_event_mypage_appealtime.png");
    public static readonly IVFTexture EventInfo = new DlTexture("button_event_mypage_event_info.png");
    public static readonly IVFTexture Ranking = new DlTexture("button_event_mypage_ranking.png");
    public static readonly IVFTexture StoryMap = new DlTexture("button_event_mypage_event_storymap.png");
    public static readonly IVFTexture OtokoZukan = new DlTexture("button_event_mypage_otokozukan.png");
    //--フリックバナーのガイド（ON）
    public static readonly IVFTexture FlickBannerGuideOn = new DlTexture("object_event_mypage_banner_guide_on.png");
    //--フリックバナーのガイド（OFF）
    public static readonly IVFTexture FlickBannerGuideOff = new DlTexture("object_event_mypage_banner_guide_off.png");
}
