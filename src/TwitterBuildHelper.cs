/*
 * Builds and immediately creates a TwitterBuilder at the movie panel depth that shows the given
 * follow ID, passing the caller's int callback through to it.
 */
using System;

/// <summary>
/// TwitterのWebView表示を行うBuilderビルダークラスを提供する
/// </summary>
public static class TwitterBuildHelper
{
    /// <summary>
    /// フォロー用WebView表示を作成するビルダーを生成する
    /// </summary>
    /// <param name="followId">表示するフォローID</param>
    public static void StartFollow(string followId, Action<int> callback) {
        var builder = new TwitterBuilder
        {
            NameAndDepth = PanelDepth.Movie,
            FollowID = followId,
            Callback = callback
        };
        builder.Create(null);
    }
}
