using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 画面サイズのユーティリティ
/// <para>The display edges come from the configured fit (VFSettingManager.Config.Scale), which
/// works from the base size and the device screen. The body area is the display less the header
/// and the footer.</para>
/// </summary>
public static class ScreenUtil
{
	/// <summary>
	/// ヘッダーの高さ
	/// </summary>
	public const float HeaderHeight = 100f;

	/// <summary>
	/// フッターの高さ
	/// </summary>
	public const float FooterHeight = 100f;

	/// <summary>
	/// The mask reaches 100 beyond the display, 50 on each side when centred.
	/// </summary>
	private const int MaskMargin = 100;

	private static IVFDisplayFitType Fit { get { return VFSettingManager.Config.Scale; } }

	public static float DisplayWidth { get { return Fit.DrawWidth; } }
	public static float DisplayHeight { get { return Fit.DrawHeight; } }
	public static float DisplayTop { get { return Fit.Top; } }
	public static float DisplayBottom { get { return Fit.Bottom; } }
	public static float DisplayLeft { get { return Fit.Left; } }
	public static float DisplayRight { get { return Fit.Right; } }

	public static int MaskWidth { get { return (int)DisplayWidth + MaskMargin; } }
	public static int MaskHeight { get { return (int)DisplayHeight + MaskMargin; } }

	/// <summary>
	/// ヘッダーとフッターの間
	/// </summary>
	public static float BodyAreaTop { get { return DisplayTop - HeaderHeight; } }
	public static float BodyAreaBottom { get { return DisplayBottom + FooterHeight; } }
	public static float BodyAreaHeight { get { return BodyAreaTop - BodyAreaBottom; } }
	public static VFPosition BodyAreaPosition { get { return new VFPosition(0, (BodyAreaTop + BodyAreaBottom) / 2); } }

	/// <summary>
	/// ヘッダーの下から画面下端まで(フッターなし)
	/// </summary>
	public static float BodyAreaHeightOnlyHeader { get { return BodyAreaTop - DisplayBottom; } }
	public static VFPosition BodyAreaPositionOnlyHeader { get { return new VFPosition(0, (BodyAreaTop + DisplayBottom) / 2); } }

	/// <summary>
	/// 画面外の位置(非表示のオブジェクト用)
	/// </summary>
	public static VFPosition OffscreenPosition { get { return new VFPosition(10000, 10000); } }
}
