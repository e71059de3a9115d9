namespace LANNEZO.Core
{
    /// <summary>
    /// 必須の引数がnullだった時のルール違反の例外
    /// </summary>
    public class VFArgumentNullException : AbstractVFException
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="argumentName"></param>
        public VFArgumentNullException(string argumentName)
        {
            // Logs at construction, and only when debug is on. The exception Message itself keeps
            // its default.
            VFDebug.LogError(argumentName + "はnull禁止引数です。");
        }
    }
}
