/*
 * Shared texture handles created once when the type is first used. Every field except MenuBase
 * wraps a downloaded file name in a DlTexture. MenuBase uses a VFTexture over the transparent
 * "TransparencyBG.png", the same name the scene uses as a placeholder background. The my page
 * scene reads Background, MenuBase and HeroinePortion, and the early-clear popup reads
 * EarlyClearPopup.
 */
using U = LANNEZO;

public static class DoubtThreeMyPageTexture
{
	public static readonly U.Core.IVFTexture Background = new DlTexture("d3_bg_mypage.png");
	public static readonly U.Core.IVFTexture MenuBase = new U.Core.VFTexture("TransparencyBG.png");
	public static readonly U.Core.IVFTexture HeroinePortion = new DlTexture("d3_object_mypage_heroine.png");
	public static readonly U.Core.IVFTexture EarlyClearPopup = new DlTexture("d3_object_mypage_popup_earlyclear.png");
    public static readonly U.Core.IVFTexture ZukanLevelUpPopupBGNormal = new DlTexture("bg_otokozukanlevelup_popup_normal.png");
    public static readonly U.Core.IVFTexture ZukanLevelUpPopupBGSpecal = new DlTexture("bg_otokozukanlevelup_popup_special.png");
	public static readonly U.Core.IVFTexture AppealTime = new DlTexture("d3_button_mypage_appealtime.png");
	public static readonly U.Core.IVFTexture StartButton = new DlTexture("d3_button_mypage_start.png");
	public static readonly U.Core.IVFTexture Attention = new DlTexture("d3_object_mypage_attention.png");
	public static readonly U.Core.IVFTexture AttentionBase = new DlTexture("d3_object_mypage_attention_base.png");
	public static readonly U.Core.IVFTexture FlickBannerGuideOff = new DlTexture("d3_object_mypage_banner_guide_off.png");
	public static readonly U.Core.IVFTexture FlickBannerGuideOn = new DlTexture("d3_object_mypage_banner_guide_on.png");
    public static readonly U.Core.IVFTexture DoubtThreeTutorialMask = new DlTexture("d3_mypage_tutorial_03.png");
    public static readonly U.Core.IVFTexture DoubtThreeTutorialFrame = new DlTexture("d3_mypage_tutorial_02.png");
}
