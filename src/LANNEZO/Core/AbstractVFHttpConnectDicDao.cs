namespace LANNEZO.Core
{
    using System;

    /// <summary>
    /// HTTP通信Daoの処理を行う抽象クラス(返却型がJsonDictionary)
    /// <remarks><para>レスポンスが正常に届かないとエラー</para></remarks>
    /// <remarks><para>レスポンス結果が想定と違っていてもエラー</para></remarks>
    /// </summary>
    /// <typeparam name="R">返却型</typeparam>
    public abstract class AbstractVFHttpConnectDicDao<R> : AbstractVFHttpConnectDao<VFJsonDictionary, R>
    {
        /// <summary>
        /// コンストラクタ
        /// <para>返却されたデータの共通チェック又はCallbackの呼び出し</para>
        /// <para>エラーによるUI処理(やり直し・終了)を受け付ける</para>
        /// </summary>
        /// <param name="callback">データ返却とCallbackに渡すメソッド</param>
        /// <param name="errorDelegate">エラー処理を追加で行うデリゲート</param>
        public AbstractVFHttpConnectDicDao(
            Action<R> callback,
            Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
            : base(callback, errorDelegate)
        {
        }

        /// <summary>
        /// 返却自体の成功、失敗(Dictionaryへ変換)
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        protected sealed override VFJsonDictionary ConvertResult(string result)
        {
            // Sealed, so every dictionary DAO parses results the same way and subclasses supply
            // only Cgi and GetResult. This runs once in the result check and again in
            // OnPostProcesses.
            return new VFJsonDictionary(result);
        }

        /// <summary>
        /// 返却された結果の正常、異常
        /// </summary>
        /// <param name="result"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        protected sealed override bool CheckResultCorrect(VFJsonDictionary result, VFAsyncTaskOperation operation)
        {
            // Validation goes to the shared setting delegate. It also receives Operation, whose
            // Retry, Finish and FinishAndMove release the waiting worker.
            return VFSettingManager.Delegate.CheckDictionaryDaoResultCorrect(result, operation);
        }
    }
}
