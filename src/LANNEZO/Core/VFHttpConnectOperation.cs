namespace LANNEZO.Core
{
    using System;

    /// <summary>
    /// HTTP通信の処理分岐
    /// </summary>
    public class VFHttpConnectOperation
    {
        /// <summary>
        /// リトライ
        /// </summary>
        public Action Retry { get; set; }

        /// <summary>
        /// 終了
        /// </summary>
        public Action Finish { get; set; }

        /// <summary>
        /// 次の画面へ
        /// </summary>
        public Action<IVFScene> FinishAndMove { get; set; }
    }
}
