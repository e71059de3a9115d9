using LANNEZO.Core;

/// <summary>
/// Shared texture handles for the appeal-time screens. They are made once when the class first
/// loads, and every round uses the same instances. ResultGoodBackground serves both the normal and
/// the failure result.
/// </summary>
public class DoubtThreeAppealTimeTexture
{
    /// <summary>
    /// ダウト3 訴え時間-上部背景画像
    /// </summary>
    public static readonly IVFTexture TopBackground = new DlTexture("d3_bg_appealtime_top.png");

    /// <summary>
    /// ダウト3 訴え時間-結果領域背景画像
    /// </summary>
    public static readonly IVFTexture ResultExcellentBackground = new DlTexture("d3_bg_appealtime_result_excellent.png");

    /// <summary>
    /// ダウト3 訴え時間-結果領域背景画像(通常・失敗時)
    /// </summary>
    public static readonly IVFTexture ResultGoodBackground = new DlTexture("d3_bg_appealtime_result_normal.png");

    /// <summary>
    /// ダウト3 訴え時間-フィーバーバナー上部背景画像
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("object_appealtime_fever_banner_area_top.png");

    /// <summary>
    /// ダウト3 訴え時間-フィーバーバナー背景画像(成功)
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("object_appealtime_fever_banner_area_success.png");

    /// <summary>
    /// ダウト3 訴え時間-フィーバーバナー背景画像(大成功)
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("object_appealtime_fever_banner_area_excellent.png");
}
