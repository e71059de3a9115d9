namespace LANNEZO.Core
{
    /// <summary>
    /// URL設計の抽象クラス
    /// </summary>
    public abstract class AbstractVFUrl : IVFUrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected AbstractVFUrl()
        {
        }

        /// <summary>
        /// URL
        /// </summary>
        public abstract string Url { get; }
    }
}
