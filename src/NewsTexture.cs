using LANNEZO.Core;

/// <summary>
/// ニュースポップアップ用のテクスチャ
/// </summary>
public static class NewsTexture
{
    /// <summary>ニュースポップアップの背景</summary>
    public static readonly IVFTexture NewsBackground = new DlTexture("bg_news_popup.png");
}
