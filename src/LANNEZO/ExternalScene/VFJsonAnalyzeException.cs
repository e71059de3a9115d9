/*
 * Raised when external scene data cannot be used; each constructor logs an error as soon as the
 * exception is built, even if it is later caught.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	public class VFJsonAnalyzeException : AbstractVFException
	{
		#region コンストラクタ
		/// <summary>
		/// Logs the dictionary's Json text along with the message.
		/// </summary>
		public VFJsonAnalyzeException(VFJsonDictionary jsonDic)
		{
			// デバッグログで表示
			VFDebug.LogError("JSONの解析に失敗しました : " + jsonDic.Json);
		}
		public VFJsonAnalyzeException(string str)
		{
			VFDebug.LogError(str);
		}
		#endregion
	}
}
