/*
 * Runs one WebAPI call as an operational async task in two steps. Connect starts the request
 * through VFHttpWebRequest with callbacks that fill Result and ConnectSuccess, and WaitConnect
 * polls until that flag is set. CheckCommonParam then validates the response while WaitParmCheck
 * blocks until IsWaitUiThread is released. OnPreExecute has to run first to fix Url and ParamJson
 * from the Cgi, and OnPostProcesses passes the converted result, or default(R) when no text
 * arrived, to the callback. Subclasses supply the Cgi, the string-to-T conversion, the correctness
 * check and the T-to-R mapping.
 */
namespace LANNEZO.Core
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using UnityEngine;

    /// <summary>
    /// HTTP通信Daoの処理を行う抽象クラス
    /// <remarks><para>レスポンスが正常に届かないとエラー</para></remarks>
    /// <remarks><para>レスポンス結果が想定と違っていてもエラー</para></remarks>
    /// </summary>
    /// <typeparam name="T">JSON型</typeparam>
    /// <typeparam name="R">返却型</typeparam>
    public abstract class AbstractVFHttpConnectDao<T, R> : AbstractVFOperationalAsyncTask
    {
        private Action<R> CallbackMethod;
        private string Result;
        private string Url;
        private string ParamJson;
        /// <summary>
        /// True while WaitParmCheck is blocking. It is cleared by the Retry, Finish and
        /// FinishAndMove handlers added in the constructor, or by CheckCommonParam when the result
        /// passes.
        /// </summary>
        private bool IsWaitUiThread;
        /// <summary>
        /// Null while a request is in flight, then set to true or false by the transport's success
        /// callback; WaitConnect resets it to null once it has been read.
        /// </summary>
        private bool? ConnectSuccess;

        protected abstract IVFCgi Cgi { get; }

        /// <summary>
        /// 返却自体の成功、失敗
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        protected abstract T ConvertResult(string result);

        /// <summary>
        /// DaoのReturn形式に結果を返す
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected abstract R GetResult(T json);

        /// <summary>
        /// 返却された結果の正常、異常
        /// </summary>
        /// <param name="result"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        protected abstract bool CheckResultCorrect(T result, VFAsyncTaskOperation operation);

        /// <summary>
        /// コンストラクタ
        /// <para>返却されたデータの共通チェック又はCallbackの呼び出し</para>
        /// <para>エラーによるUI処理(やり直し・終了)を受け付ける</para>
        /// </summary>
        /// <param name="callback">データ返却とCallbackに渡すメソッド</param>
        /// <param name="errorDelegate">エラー処理を追加で行うデリゲート</param>
        public AbstractVFHttpConnectDao(
            Action<R> callback,
            Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
            : base(errorDelegate)
        {
            CallbackMethod = callback;

            // These handlers are appended with +=, so any choice made through Operation releases
            // the WaitParmCheck loop. Without them, a failed check would leave the task sleeping.
            Operation.Retry += () => { IsWaitUiThread = false; };
            Operation.Finish += () => { IsWaitUiThread = false; };
            Operation.FinishAndMove += (scene) => { IsWaitUiThread = false; };
        }

        /// <summary>
        /// IsShowIndicatorの判定
        /// </summary>
        protected override bool IsShowIndicator { get { return true; } }

        /// <summary>
        /// IsHideIndicatorの判定
        /// </summary>
        protected override bool IsHideIndicator { get { return true; } }

        /// <summary>
        /// 処理リスト
        /// </summary>
        protected sealed override IList<VFAsyncTaskProcess> ProcessList
        {
            get
            {
                // A new list is built on each access, and its order ensures the connection
                // finishes before the common check runs.
                return new List<VFAsyncTaskProcess>
                {
                    new VFAsyncTaskProcess(WaitConnect, Connect),
                    new VFAsyncTaskProcess(WaitParmCheck, CheckCommonParam)
                };
            }
        }

        /// <summary>
        /// 事前処理
        /// <para>通信前に必要な設定を行う</para>
        /// </summary>
        protected override void OnPreExecute()
        {
            if (Cgi.IsPost)
            {
                Url = Cgi.Url;
                // A null Params is sent as an empty JSON object, so a POST always has a non-null
                // ParamJson and the transport builds a body.
                ParamJson = Cgi.Params != null ? Cgi.Params.Json : new VFJsonDictionary().Json;
                if (Cgi.Params != null && Cgi.Params.Count > 0)
                {
                    JsonDisplay.DisplayJson(Cgi.Url, Cgi.Params.Json, Color.yellow);
                }
            }
            else
            {
                // For GET the parameters go into the query string and ParamJson stays null, which
                // makes the transport send no body and no headers.
                Url = Cgi.UrlWithParams;
            }
        }

        /// <summary>
        /// 事後処理
        /// <para>返却されたデータの共通チェック又はCallbackの呼び出し</para>
        /// </summary>
        protected override void OnPostProcesses(bool canGoNext)
        {
            // A null Result means no response text was stored, so the callback receives default(R)
            // instead of a converted value.
            if (Result == null)
            {
                if (CallbackMethod != null)
                {
                    CallbackMethod(default(R));
                }
                return;
            }

            if (Cgi.Params != null && Cgi.Params.Count > 0)
            {
                JsonDisplay.DisplayJson(Cgi.Url, Result, Color.cyan);
            }
            // The raw Result is converted again here, separately from the conversion done in
            // CheckCommonParam.
            T json = ConvertResult(Result);
            if (CallbackMethod != null)
            {
                CallbackMethod(GetResult(json));
            }
        }

        /// <summary>
        /// 通信処理
        /// </summary>
        private void Connect()
        {
            if (Cgi == null)
            {
                return;
            }
            // Both fields are cleared before starting so WaitConnect cannot pick up a value left
            // over from an earlier attempt, such as before a Retry.
            Result = null;
            ConnectSuccess = null;
            VFHttpWebRequest.Connect(
                (isSuccess) => { ConnectSuccess = isSuccess; },
                (result) => { Result = result; },
                Cgi.IsEncrypt,
                Cgi.EncryptType,
                Url,
                Cgi.Headers,
                ParamJson);
        }

        /// <summary>
        /// 通信待機処理
        /// </summary>
        private void WaitConnect()
        {
            PublishProgress();
            // Polls every 50 ms with no limit of its own. It relies on VFHttpWebRequest reporting
            // success or failure on every outcome, including its ConnectTimeout stall check.
            while (ConnectSuccess == null)
            {
                Thread.Sleep(50);
            }
            if (ConnectSuccess == false)
            {
                throw new VFHttpConnectException(Url);
            }
            // Reset so a later wait does not see a stale value.
            ConnectSuccess = null;
        }

        /// <summary>
        /// データ確認UI待機処理
        /// </summary>
        private void WaitParmCheck()
        {
            // The flag is set before PublishProgress, so a handler triggered by the progress
            // report can clear it without the clear being overwritten.
            IsWaitUiThread = true;
            PublishProgress();
            while (IsWaitUiThread)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 返却結果の共通チェック処理
        /// </summary>
        private void CheckCommonParam()
        {
            T convertResult = ConvertResult(Result);
            // 返却データが正常な場合
            if (CheckResultCorrect(convertResult, Operation))
            {
                IsWaitUiThread = false;
                return;
            }

            // ローディング及び待機状態の解除
            if (VFLoadingIndicator.IsDisplay)
            {
                VFLoadingIndicator.Hide();
                IsStopIndicator = true;
            }
        }
    }
}
