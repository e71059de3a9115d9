/*
 * Declares the downloadable backgrounds and fever banners of the appeal-time screens as shared
 * static textures, each created once from its file name.
 */
using LANNEZO.Core;

public class AppealTimeTexture
{
	public static readonly IVFTexture TopBackground = new DlTexture("bg_appealtime_top.png");
	public static readonly IVFTexture ResultExcellentBackground = new DlTexture("bg_appealtime_result_excellent.png");
	/// <summary>
	/// The good result uses the file named normal.
	/// </summary>
	public static readonly IVFTexture ResultGoodBackground = new DlTexture("bg_appealtime_result_normal.png");
	public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("object_appealtime_fever_banner_area_top.png");
	public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("object_appealtime_fever_banner_area_success.png");
	public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("object_appealtime_fever_banner_area_excellent.png");
}
