/*
 * Opens the news page in a web view popup, passing through the optional callback to run on close,
 * with the back key turned off beforehand.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ニュースポップアップのビルド補助
/// </summary>
public static class NewsBuildHelper
{
    /// <summary>
    /// ニュースポップアップ表示
    /// </summary>
    public static void Create(Action afterClosePopup = null)
    {
        // ページを進める時は一旦バックキーを無効にする
        VFSceneManager.IsBackKeyEnabled = false;

        new WebViewBuilder(2)
        {
            Url = WebCgi.News.Url,
            ClosePopupAction = afterClosePopup,
        }.Create();
    }
}
