namespace LANNEZO.Core
{
    /// <summary>
    /// メッセージ
    /// <para>固定のメッセージを使いたい場合はココで設定</para>
    /// </summary>
    public class VFMessage : AbstractVFMessage
    {
        /// <summary>
        /// 日本語表示
        /// </summary>
        private string _Japanese;

        /// <summary>
        /// 英語表示
        /// </summary>
        private string _English;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        public VFMessage(string message) : this(message, message)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="japanese">日本語表示メッセージ</param>
        /// <param name="english">英語表示メッセージ</param>
        public VFMessage(string japanese, string english)
        {
            // Both texts are required. The one-argument constructor passes the same string twice,
            // so it also rejects null. Empty strings are accepted.
            if (japanese == null)
            {
                throw new VFArgumentNullException("japanese");
            }
            if (english == null)
            {
                throw new VFArgumentNullException("english");
            }
            _Japanese = japanese;
            _English = english;
        }

        /// <summary>
        /// 日本語
        /// </summary>
        protected override string Japanese { get { return _Japanese; } }

        /// <summary>
        /// 英語
        /// </summary>
        protected override string English { get { return _English; } }
    }
}
