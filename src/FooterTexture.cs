/*
 * Holds the footer's shared download textures, a tiled background and the button images, as static
 * readonly fields.
 */
using LANNEZO.Core;

public class FooterTexture
{
	/// <summary>
	/// Each field is created once for the class, so every footer that reads one gets the same
	/// texture object.
	/// </summary>
	public static readonly IVFTexture DoubtTwoFooterBg = new DlTexture ("d2_bg_footer_tiled.png");
	public static readonly IVFTexture DoubtTwoMypage = new DlTexture ("d2_button_footer_mypage.png");
	public static readonly IVFTexture DoubtTwoStoryMap = new DlTexture ("d2_button_footer_storymap.png");
	public static readonly IVFTexture DoubtTwoAppealTime = new DlTexture ("d2_button_footer_appealtime.png");
	public static readonly IVFTexture DoubtTwoAppealTimeFever = new DlTexture ("d2_button_footer_appealtime_fever.png");
	public static readonly IVFTexture DoubtTwoOtokoZukan = new DlTexture ("d2_button_footer_otokozukan.png");
	public static readonly IVFTexture DoubtTwoMobileMenuButton = new DlTexture ("d2_button_footer_mobilemenu.png");
	public static readonly IVFTexture DoubtTwoEvidenceButton = new DlTexture ("d2_button_footer_evidence.png");
	public static readonly IVFTexture DoubtTwoEndInfo = new DlTexture ("d2_button_footer_endinfo.png");
	public static readonly IVFTexture DoubtTwoHelp = new DlTexture ("d2_button_footer_help.png");
	public static readonly IVFTexture DoubtTwoSettings = new DlTexture ("d2_button_footer_option.png");
}
