namespace LANNEZO.Core
{
    /// <summary>
    /// 言語処理の抽象クラス
    /// </summary>
    public class AbstractVFLanguage : IVFLanguage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AbstractVFLanguage()
        {
        }
    }
}
