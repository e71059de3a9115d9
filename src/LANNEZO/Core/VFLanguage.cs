namespace LANNEZO.Core
{
    /// <summary>
    /// 言語の設計クラス
    /// </summary>
    public class VFLanguage : AbstractVFLanguage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private VFLanguage()
        {
        }

        /// <summary>
        /// 日本語
        /// </summary>
        public static VFLanguage Japanese = new VFLanguage();

        /// <summary>
        /// 英語
        /// </summary>
        public static VFLanguage English = new VFLanguage();
    }
}
