/*
 * Declares shared texture handles for download screens, all in the download texture directory.
 * There are twelve initial backgrounds, twelve chapter-two ones that DoubtTwoInitDownloadScene
 * rotates outside event seasons, a chapter-three set and the progress bar images. Each field is
 * static readonly, so every screen shares the same handle objects instead of creating its own.
 */
using LANNEZO.Core;

/// <summary>
/// Fields are initialized before first field access, in declaration order, with one VFTexture per
/// file name, and screens refer to these instances.
/// </summary>
public static class DownloadTexture
{

    /// <summary>
    /// File names run from 01 to 12 and match the field number; the chapter-two set keeps the same
    /// one-to-one pairing.
    /// </summary>
    public static readonly IVFTexture InitBackground01 = new VFTexture("bg_initdownload_01.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground02 = new VFTexture("bg_initdownload_02.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground03 = new VFTexture("bg_initdownload_03.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground04 = new VFTexture("bg_initdownload_04.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground05 = new VFTexture("bg_initdownload_05.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground06 = new VFTexture("bg_initdownload_06.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground07 = new VFTexture("bg_initdownload_07.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground08 = new VFTexture("bg_initdownload_08.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground09 = new VFTexture("bg_initdownload_09.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground10 = new VFTexture("bg_initdownload_10.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground11 = new VFTexture("bg_initdownload_11.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture InitBackground12 = new VFTexture("bg_initdownload_12.png", ResourceDirectory.DownloadTexture);

    // 2章トップ表示中の初回ダウンロード画面用画像
    public static readonly IVFTexture DoubtTwoInitBackground01 = new VFTexture("d2_bg_initdownload_01.png", ResourceDirectory.DownloadTexture);
    /// <summary>
    /// The download scene lists all twelve chapter-two images in order from 01 to 12 and wraps back
    /// to 01 after the last.
    /// </summary>
    public static readonly IVFTexture DoubtTwoInitBackground02 = new VFTexture("d2_bg_initdownload_02.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground03 = new VFTexture("d2_bg_initdownload_03.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground04 = new VFTexture("d2_bg_initdownload_04.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground05 = new VFTexture("d2_bg_initdownload_05.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground06 = new VFTexture("d2_bg_initdownload_06.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground07 = new VFTexture("d2_bg_initdownload_07.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground08 = new VFTexture("d2_bg_initdownload_08.png", ResourceDirectory.DownloadTexture);
    /// <summary>
    /// This line declares two fields, the ninth and tenth chapter-two images.
    /// </summary>
    public static readonly IVFTexture DoubtTwoInitBackground09 = new VFTexture("d2_bg_initdownload_09.png", ResourceDirectory.DownloadTexture); public static readonly IVFTexture DoubtTwoInitBackground10 = new VFTexture("d2_bg_initdownload_10.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground11 = new VFTexture("d2_bg_initdownload_11.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtTwoInitBackground12 = new VFTexture("d2_bg_initdownload_12.png", ResourceDirectory.DownloadTexture);

    // DoubtThreeInitDownloadSceneでのみ使用する (コードで指定してないやつは使用しないで…)
    public static readonly IVFTexture DoubtThreeInitBackground1 = new VFTexture("d3_bg_initdownload_01.png", ResourceDirectory.DownloadTexture);
    /// <summary>
    /// Chapter-three fields exist only for numbers 1, 2, 5, 6 and 7, and each name matches its file
    /// number.
    /// </summary>
    public static readonly IVFTexture DoubtThreeInitBackground2 = new VFTexture("d3_bg_initdownload_02.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtThreeInitBackground5 = new VFTexture("d3_bg_initdownload_05.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtThreeInitBackground6 = new VFTexture("d3_bg_initdownload_06.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture DoubtThreeInitBackground7 = new VFTexture("d3_bg_initdownload_07.png", ResourceDirectory.DownloadTexture);

    /// <summary>
    /// The download scene draws this off image and the on image at the same position, with the on
    /// image filled horizontally to show the displayed rate.
    /// </summary>
    public static readonly IVFTexture ProgressBarOff = new VFTexture("object_download_progressbar_off.png", ResourceDirectory.DownloadTexture);
    public static readonly IVFTexture ProgressBarOffSecond = new VFTexture("object_download_progressbar_off_white.png", ResourceDirectory.DownloadTexture);

    /// <summary>
    /// The fill amount for this image is the displayed rate divided by 100, so a rate of 40 gives
    /// 0.4.
    /// </summary>
    public static readonly IVFTexture ProgressBarOn = new VFTexture("object_download_progressbar_on.png", ResourceDirectory.DownloadTexture);

}
