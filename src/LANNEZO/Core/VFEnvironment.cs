namespace LANNEZO.Core
{
    /// <summary>
    /// 環境
    /// </summary>
    public class VFEnvironment : IVFEnvironment
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private VFEnvironment(string suffix)
        {
            // Only the three static instances exist, so environments compare by reference. The
            // suffixes are constants, so these fields see them though declared later.
            Suffix = suffix;
        }

        /// <summary>
        /// 本番
        /// </summary>
        public static readonly VFEnvironment Actual = new VFEnvironment(ActualSuffix);

        /// <summary>
        /// ステージング
        /// </summary>
        public static readonly VFEnvironment Staging = new VFEnvironment(StagingSuffix);

        /// <summary>
        /// テスト
        /// </summary>
        public static readonly VFEnvironment Test = new VFEnvironment(TestSuffix);

        /// <summary>
        /// 本番
        /// </summary>
        private const string ActualSuffix = "";

        /// <summary>
        /// ステージング
        /// </summary>
        private const string StagingSuffix = "_staging";

        /// <summary>
        /// テスト
        /// </summary>
        private const string TestSuffix = "_test";

        /// <summary>
        /// サフィックス
        /// </summary>
        public string Suffix { get; private set; }
    }
}
