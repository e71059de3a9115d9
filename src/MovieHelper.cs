/*
 * Three helpers configure a new VFMovieBuilder the same way: movie panel depth, the caller's skip
 * flag and callback. They differ only in where the VFResourceMovie is resolved from: streaming
 * assets, the persistent download directory, or a server directory the caller passes in. Nothing
 * is returned, so the caller learns the result only through the callback.
 */
using System;
using LANNEZO.Core;
using LANNEZO.Movie;

/// <summary>
/// 映像のヘルパークラス
/// </summary>
public static class MovieHelper
{
    /// <summary>
    /// 映像の作成（パッケージ内の映像）
    /// </summary>
    public static void CreateMovieForLocal(string movie_name, bool is_skip, Action<bool> callback)
    {
        VFMovieBuilder builder = new VFMovieBuilder();
        builder.NameAndDepth = PanelDepth.Movie;
        builder.IsSkipMovie  = is_skip;
        builder.Movie        = new VFResourceMovie(movie_name, VFResourceDirectory.StreamingAssets);
        builder.Callback     = callback;
        // Create runs after every property above has been assigned.
        builder.Create(null);
    }

    /// <summary>
    /// 映像の作成（ダウンロードされた映像）
    /// </summary>
    public static void CreateMovieForDownload(string movie_name, bool is_skip, Action<bool> callback)
    {
        VFMovieBuilder builder = new VFMovieBuilder();
        builder.NameAndDepth = PanelDepth.Movie;
        builder.IsSkipMovie  = is_skip;
        // Reads from the persistent download directory rather than streaming assets.
        builder.Movie        = new VFResourceMovie(movie_name, VFDownloadDirectory.Persistent);
        builder.Callback     = callback;
        builder.Create(null);
    }

    /// <summary>
    /// 映像の作成（サーバーの映像）
    /// </summary>
    public static void CreateMovieForServer(IVFServerDirectory server_dir, string movie_name, bool is_skip, Action<bool> callback)
    {
        VFMovieBuilder builder = new VFMovieBuilder();
        builder.NameAndDepth = PanelDepth.Movie;
        builder.IsSkipMovie  = is_skip;
        // server_dir is handed on here without a null check.
        builder.Movie        = new VFResourceMovie(movie_name, server_dir);
        builder.Callback     = callback;
        builder.Create(null);
    }
}
