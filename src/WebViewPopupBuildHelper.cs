using LANNEZO.Core;

/// <summary>
/// ウェブビューポップアップのビルダーです。
/// </summary>
public class WebViewPopupBuildHelper
{
    /// <summary>
    /// ウェブビューポップアップを起動します。
    /// </summary>
    /// <param name='url'>
    /// URL。
    /// </param>
    /// <param name='afterClosePopup'>
    /// ポップアップを閉じたときの挙動。
    /// </param>
    public static void Create(string url, System.Action afterClosePopup = null)
    {
        // ポップアップ表示中はバックキーを無効にする
        VFSceneManager.IsBackKeyEnabled = false;
        // Size 0 is cast to WebViewSize. The back key is disabled above and is not re-enabled in
        // this method.
        WebViewBuilder builder = new WebViewBuilder(0);
        builder.Url = url;
        builder.ClosePopupAction = afterClosePopup;
        builder.Create();
    }
}
