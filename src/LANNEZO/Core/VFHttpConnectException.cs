namespace LANNEZO.Core
{
    /// <summary>
    /// サーバ接続に失敗した場合にスローされる例外です。
    /// </summary>
    public class VFHttpConnectException : AbstractVFException
    {
        /// <summary>
        /// 接続に失敗したURL
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; set; }
    
        /// <summary>
        /// UVF.HttpConnectExceptionクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="url">The URL.</param>
        public VFHttpConnectException(string url)
        {
            Url = url;
    
            // Logging happens in the constructor, so creating the exception logs even if it is
            // never thrown; a null URL logs a placeholder.
            VFDebug.LogError("ConnectError : ", url ?? "Url is null.");
        }
    }
}
