/*
 * Shared movie request read by the movie scene: the file, the next scene, skip and download flags,
 * and a callback run after playback.
 */
using System;
public class MovieSession
{
	/// ムービー終了後の遷移シーン
	public string NextSceneName { get; set; }

	/// ムービのファイル名
	public string MovieName { get; set; }

	/// ムービのスキップフラグ
	public bool SkipFlag { get; set; }

	public int DoubtWatchingMovie { get; set; }

	public bool DoubtWatchingMovieFlag { get; set; }

	///ダウンロードムービ再生フラグ
	public bool MovieForDownloadFlag { get; set; }

	/// ムービ再生後に実行する処理
	public Action CallBack { get; set; }
}
