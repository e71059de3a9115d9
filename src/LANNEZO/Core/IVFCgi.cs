/*
 * Declares a read-only contract for one network request: its address with and without parameters,
 * a name, a parameter dictionary, encryption settings, a POST flag and headers.
 */
namespace LANNEZO.Core
{
	using System.Collections.Generic;

	/// <summary>
	/// Only getters are declared, so callers can read these values through this interface but
	/// cannot set them.
	/// </summary>
	public interface IVFCgi
	{
		/// <summary>パス込みで取得</summary>
		string Url { get; }
		/// <summary>パスとパラメータ込みで取得</summary>
		string UrlWithParams { get; }
		/// <summary>Nameを返す</summary>
		string Name { get; }
		/// <summary>引数を取得</summary>
		VFJsonDictionary Params { get; }
		/// <summary>暗号化して送受信するか</summary>
		IVFEncryptType EncryptType { get; }
		/// <summary>暗号化してあるか</summary>
		bool IsEncrypt { get; }
		/// <summary>post通信</summary>
		bool IsPost { get; }
		/// <summary>ヘッダ設定</summary>
		Dictionary<string, string> Headers { get; }
	}
}
