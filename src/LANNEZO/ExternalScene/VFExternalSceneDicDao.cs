/*
 * Fetches a JSON dictionary through the given CGI via the AbstractVFHttpConnectDicDao base;
 * GetResult passes the parsed dictionary on unchanged.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	public class VFExternalSceneDicDao : AbstractVFHttpConnectDicDao<VFJsonDictionary>
	{
		#region 宣言
		private IVFCgi _Cgi;
		#endregion
		#region プロパティ
		#endregion
		#region プロパティオーバーライド
		protected override IVFCgi Cgi
		{
			get { return _Cgi; }
		}
		#endregion
		#region コンストラクタ
		public VFExternalSceneDicDao(IVFCgi cgi, Action<VFJsonDictionary> callback)
			: base(callback)
		{
			// A null CGI is rejected at construction.
			if (cgi == null) throw new VFArgumentNullException("cgi");

			_Cgi = cgi;
		}
		#endregion
		#region メソッド
		#endregion
		#region メソッドオーバーライド
		protected override VFJsonDictionary GetResult(VFJsonDictionary json)
		{
			return json;
		}
		#endregion
	}
}
