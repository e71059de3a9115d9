using LANNEZO.Core;

/// <summary>
/// ストーリーチャット用テクスチャファイル
/// </summary>
public static class StoryChatTexture
{
    /// <summary>
    /// 1章　スプラッシュ画像
    /// </summary>
    public static readonly IVFTexture Splash = new DlTexture("bg_storychat_splash.png");
    /// <summary>
    /// 1章　背景
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_storychat.png");
    /// <summary>
    /// 2章　背景
    /// </summary>
    public static readonly IVFTexture DoubtTwoBackground = new DlTexture("d2_bg_storychat.png");

    /// <summary>
    /// 3章　背景
    /// </summary>
    public static readonly IVFTexture DoubtThreeBackground = new DlTexture("d3_bg_storychat.png");
}
