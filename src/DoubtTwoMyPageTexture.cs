/*
 * Gathers in one static class the textures that the my-page scene and its tutorial draw. Each
 * texture is created once, on first use of the class, and then shared by every caller. The scene
 * uses Background when the page has no character still, MenuBase under the menu panel and
 * HeroinePortion in the pattern panel. The tutorial uses the two tutorial textures for its mask
 * and frame.
 */
using LANNEZO.Core;

public static class DoubtTwoMyPageTexture {
  public static readonly IVFTexture Background = new DlTexture("d2_bg_mypage.png");
  /// <summary>
  /// Unlike the others, this is a plain VFTexture; the scene's fallback for a missing character
  /// still loads the same file name.
  /// </summary>
  public static readonly IVFTexture MenuBase = new VFTexture("TransparencyBG.png");
  public static readonly IVFTexture HeroinePortion = new DlTexture("d2_object_mypage_pattern_heroine.png");
  public static readonly IVFTexture EarlyClearPopup = new DlTexture("d2_object_mypage_popup_earlyclear.png");
  public static readonly IVFTexture ZukanLevelUpPopupBGNormal = new DlTexture("bg_otokozukanlevelup_popup_normal.png");
  public static readonly IVFTexture ZukanLevelUpPopupBGSpecal = new DlTexture("bg_otokozukanlevelup_popup_special.png");
  public static readonly IVFTexture AppealTime = new DlTexture("d2_button_mypage_appealtime.png");
  public static readonly IVFTexture StartButton = new DlTexture("d2_button_mypage_start.png");
  public static readonly IVFTexture EventStartButton = new DlTexture("d2_button_event_mypage_start.png");
  public static readonly IVFTexture Attention = new DlTexture("d2_object_mypage_attention.png");
  public static readonly IVFTexture AttentionBase = new DlTexture("d2_object_mypage_attention_base.png");
  public static readonly IVFTexture FlickBannerGuideOff = new DlTexture("d2_object_mypage_banner_guide_off.png");
  public static readonly IVFTexture FlickBannerGuideOn = new DlTexture("d2_object_mypage_banner_guide_on.png");
  public static readonly IVFTexture DoubtTwoTutorialMask = new DlTexture("d2_mypage_tutorial_03.png");
  public static readonly IVFTexture DoubtTwoTutorialFrame = new DlTexture("d2_mypage_tutorial_02.png");
}
