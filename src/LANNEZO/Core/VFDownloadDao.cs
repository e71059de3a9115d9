/*
 * Downloads one resource and installs it as an operational async task in four steps. Download
 * starts the transfer and WaitDownloadBytes polls for its result. CheckDiskSpace asks the resource
 * whether the bytes fit while WaitCheckDiskSpace waits for the answer. SaveFile writes the bytes
 * and frees the buffer, and UnzipFile tries each configured unzip type on the saved file.
 * Callbacks keep ReadSize, FileSize and the unzip counters current for progress display, and
 * OnPostProcesses reports the resource and the canGoNext flag to the caller.
 */
namespace LANNEZO.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// ダウンロードDao
    /// </summary>
    public class VFDownloadDao : AbstractVFOperationalAsyncTask
    {
        private enum DownloadStep
        {
            /// <summary>
            /// ダウンロード
            /// </summary>
            Download,
            /// <summary>
            /// 空き容量確認
            /// </summary>
            CheckSpace,
            /// <summary>
            /// 保存
            /// </summary>
            Save,
            /// <summary>
            /// 解凍
            /// </summary>
            Unzip,
            /// <summary>
            /// 終了
            /// </summary>
            Finish
        }

        private IVFResource DownloadResource;
        private Action<IVFResource, bool> CallbackMethod;

        /// <summary>
        /// Holds the whole file in memory from the download callback until SaveFile clears it.
        /// </summary>
        public byte[] DownloadFile;
        /// <summary>
        /// Three-state like ConnectSuccess: null until CheckDiskSpace answers, then read and reset
        /// to null by WaitCheckDiskSpace.
        /// </summary>
        private bool? CanSave;
        private int Version;
        private bool? ConnectSuccess;

        private bool _IsShowIndicator;
        private bool _IsHideIndicator;

        /// <summary>
        /// 読み込んだサイズ
        /// </summary>
        public int ReadSize { get; private set; }
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public int FileSize { get; private set; }

        /// <summary>
        /// 解凍総数
        /// </summary>
        public int UnzipTotalCount { get; private set; }
        /// <summary>
        /// 解凍進捗数
        /// </summary>
        public int UnzipProgressCount { get; private set; }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="downloadResource">ダウンロードリソース</param>
        /// <param name="callback">コールバック</param>
        public VFDownloadDao(
            IVFResource downloadResource,
            Action<IVFResource, bool> callback,
            Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null,
            bool isShowIndicator = false,
            bool isHideIndicator = false,
            int version = 0) : base(errorDelegate)
        {
            this.DownloadResource = downloadResource;
            CallbackMethod = callback;

            _IsShowIndicator = isShowIndicator;
            _IsHideIndicator = isHideIndicator;
            // Download appends the version as a ver query value; for example, version 3 requests
            // Url + "?ver=3".
            Version = version;
        }

        /// <summary>
        /// 処理リスト
        /// </summary>
        protected override IList<VFAsyncTaskProcess> ProcessList
        {
            get
            {
                return new List<VFAsyncTaskProcess>
                {
                  new VFAsyncTaskProcess(WaitDownloadBytes, Download),
                  new VFAsyncTaskProcess(WaitCheckDiskSpace, CheckDiskSpace),
                  new VFAsyncTaskProcess(SaveFile, null),
                  new VFAsyncTaskProcess(UnzipFile, null)
                };
            }
        }

        /// <summary>
        /// IsShowIndicatorの判定
        /// </summary>
        protected override bool IsShowIndicator { get { return _IsShowIndicator; } }

        /// <summary>
        /// IsHideIndicatorの判定
        /// </summary>
        protected override bool IsHideIndicator { get { return _IsHideIndicator; } }
        
        /// <summary>
        /// 事後処理。
        /// </summary>
        protected override void OnPostProcesses(bool canGoNext)
        {
            if (CallbackMethod != null)
            {
                CallbackMethod(DownloadResource, canGoNext);
            }
        }

        /// <summary>
        /// ダウンロードを開始するメソッド
        /// </summary>
        private void Download()
        {
            // The callbacks write the success flag, progress and bytes into fields.
            // VFHttpWebRequest delivers the bytes before reporting success, so DownloadFile is
            // already set when WaitDownloadBytes returns.
            VFHttpWebRequest.Download(
                DownloadResource.Url + "?ver=" + Version.ToString(),
                (isSuccess) => { ConnectSuccess = isSuccess; },
                (readSize, fileSize) => { ReadSize = readSize; FileSize = fileSize; },
                (bytes) => { DownloadFile = bytes; });
        }

        private void WaitDownloadBytes()
        {
            PublishProgress();
            // Polls every 100 ms with no limit of its own; the transport's ConnectTimeout stall
            // check ends a stuck transfer by reporting failure.
            while (ConnectSuccess == null)
            {
                Thread.Sleep(100);
            }
            if (ConnectSuccess == false)
            {
                // The exception carries the resource URL without the ver query.
                throw new VFHttpConnectException(DownloadResource.Url);
            }
            ConnectSuccess = null;
        }

        private void WaitCheckDiskSpace()
        {
            PublishProgress();
            while (CanSave == null)
            {
                Thread.Sleep(50);
            }
            if (CanSave == false)
            {
                throw new VFDiskSpaceShortageException();
            }
            CanSave = null;
        }

        /// <summary>
        /// ダウンロードファイルの空き容量を確認するメソッド
        /// </summary>
        private void CheckDiskSpace()
        {
            // Runs on the downloaded bytes, so it has to follow WaitDownloadBytes with
            // DownloadFile already set.
            CanSave = DownloadResource.CanSave(DownloadFile);
        }

        /// <summary>
        /// 取得したファイルを保存するメソッド
        /// </summary>
        private void SaveFile()
        {
            // The buffer is dropped and a collection is forced right after saving, so a large
            // download does not stay in memory during unzip.
            DownloadResource.Save(DownloadFile);
            DownloadFile = null;
            GC.Collect();
        }

        /// <summary>
        /// リソースの解凍を行う
        /// </summary>
        private void UnzipFile()
        {
            IList<IVFUnzipType> unzipTypeList = VFSettingManager.Config.DownloadUnzipTypeList;
            // With no configured unzip types, the saved file is left as it is.
            if(unzipTypeList == null)
            {
                return;
            }
            foreach (IVFUnzipType unzipType in unzipTypeList)
            {
                bool canUnzip = unzipType.Unzip(
                    DownloadResource.PathWithExtention,
                    (progressCount, totalCount) =>
                    {
                        // Progress arrives as a count out of a total reported by the unzip type.
                        UnzipProgressCount = progressCount;
                        UnzipTotalCount = totalCount;
                    });

                // The first unzip type that succeeds wins: the archive is deleted and the
                // remaining types are skipped. If none succeeds, the file stays on disk and no
                // error is raised.
                if (canUnzip)
                {
                    File.Delete(DownloadResource.PathWithExtention);
                    break;
                }
            }
        }
    }
}
