namespace LANNEZO.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// WebAPI URLを定義する基底クラス
    /// </summary>
    public abstract class AbstractVFCgi : IVFCgi
    {
        /// <summary>
        /// ディレクトリ
        /// </summary>
        protected abstract IVFDirectory Directory { get; }

        /// <summary>
        /// URL
        /// </summary>
        public string Url
        {
            // Rebuilt on each access from the directory path and the API name.
            get { return Directory.GetPath(Name); }
        }

        /// <summary>
        /// WebAPI名
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// パラメーター(Urlの末結合する)
        /// </summary>
        public string UrlWithParams
        {
            get { return VFStringUtil.ConcatCgiParams(Url, Params); }
        }

        /// <summary>
        /// パラメーター(POST Request送信時の送信値)
        /// </summary>
        public virtual VFJsonDictionary Params
        {
            // The base returns a fresh empty dictionary on every access, so by default a GET adds
            // no query parameters and a POST sends no values.
            get { return new VFJsonDictionary(); }
        }

        /// <summary>
        /// Http通信の暗号化タイプ確認
        /// </summary>
        public virtual IVFEncryptType EncryptType
        {
            get { return VFSettingManager.Config.ConnectEncryptType; }
        }

        /// <summary>
        /// Http通信の暗号化するか確認
        /// </summary>
        public virtual bool IsEncrypt
        {
            get { return true; }
        }

        /// <summary>
        /// POSTにするか確認
        /// </summary>
        public virtual bool IsPost
        {
            get { return true; }
        }

        /// <summary>
        /// Httpヘッダ
        /// </summary>
        public virtual Dictionary<string, string> Headers
        {
            // A non-null empty dictionary makes the request layers skip their default
            // Content-type.
            get { return new Dictionary<string, string>(); }
        }
    }
}
