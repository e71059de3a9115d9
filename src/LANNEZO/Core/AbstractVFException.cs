namespace LANNEZO.Core
{
    using System;

    /// <summary>
    /// アプリケーションエラーの基底クラス
    /// </summary>
    public class AbstractVFException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AbstractVFException(Exception e)
            : base(e.Message, e)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AbstractVFException()
        {
        }
    }
}
