namespace LANNEZO.Core
{
    using System;

    /// <summary>
    /// 非同期タスク処理の処理分岐
    /// </summary>
    public class VFAsyncTaskOperation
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
