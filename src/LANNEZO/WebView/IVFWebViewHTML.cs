using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.WebView
{
    // ReTryしたよーのデリゲート
    // retryCountは1から
    public delegate void RetryDelegate(VFWebViewOperation webViewOperation, int retryCount);
    // メッセージ受け取ったよーのデリゲート
    // messageはUTF-8になっている前提
    public delegate void ReceivedMessageDelegate(VFWebViewOperation webViewOperation, IDictionary<string, string> message, string rawMessage);
    // リロードリクエストのデリゲート
    public delegate void ReloadDelegate(string url = null);
}
