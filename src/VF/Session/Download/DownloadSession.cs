/*
 * Holds mutable download state shared across scenes through SessionManager.Download. Values
 * persist between scenes until code resets them, as the download scene does after finishing.
 */
using LANNEZO.Core;

namespace VF.Session.Download
{

    /// <summary>
    /// A null NextSceneName sends the download scene to the chapter-two mypage. LastUpdate is
    /// copied into preferences only when it is larger, then zeroed.
    /// </summary>
    public class DownloadSession
    {
    	// ダウンロード後に遷移する画面名
        public string NextSceneName
        {
            get;
            set;
        }

    	// ダウンロード完了を判定するLastUpdate
    	public long LastUpdate
        {
            get;
            set;
        }

    	// 初期ダウンロード中フラグ
    	public bool IsInitDownload
        {
            get;
            set;
        }

        // バイナリストーリーアセットをダウンロードするかどうかのフラグ
        public bool IsBytesDownload
        {
            get;
            set;
        }

        // ダウンロード種別
        public int DownloadType
        {
            // Holds the type constants of DoubtTwoInitDownloadScene: 0 default, 2 event, 3
            // chapter-two initial.
            get;
            set;
        }

        // ダウンロードイベント
        public int DownloadEventId
        {
            get;
            set;
        }

        // ダウンロードタイム
        public int DownloadTime
        {
            get;
            set;
        }

        // ダウンロードしたファイルの合計数
        public int DownloadFileCount
        {
            get;
            set;
        }

		// 進捗バーのパーセント
		public int FileProgressRate
		{
			get;
			set;
		}

		// jsonで判定するLastUpdate
		public long JudgeLastUpdate
		{
			get;
			set;
		}

        // イベントの背景画像
        public System.Collections.Generic.List<IVFTexture> TextureList
        {
            get;
            set;
        }

    }
}
