/// <summary>
/// Holds the tall web-view popup background as a shared DlTexture.
/// </summary>
public static class WebViewTexture
{
    public static readonly LANNEZO.Core.IVFTexture PopupBaseTall   = new DlTexture("bg_webview_tall_popup.png");
}
