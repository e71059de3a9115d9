/*
 * Describes a CGI by name, server directory and JSON parameters, exposing them through the
 * AbstractVFCgi overrides.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	public class VFExternalCgi : AbstractVFCgi
	{
		#region 宣言
		private IVFDirectory _Directory;

		private string _Name;

		private VFJsonDictionary _Params;
		#endregion
		#region プロパティ
		#endregion
		#region プロパティオーバーライド
		protected override IVFDirectory Directory
		{
			get { return _Directory; }
		}

		public override string Name
		{
			get { return _Name; }
		}

		public override VFJsonDictionary Params
		{
			get { return _Params; }
		}
		#endregion
		#region コンストラクタ
		public VFExternalCgi(string name, IVFServerDirectory serverDir, VFJsonDictionary paramDic)
		{
			// Name and directory are required; a null parameter dictionary is replaced with an
			// empty one, so Params never returns null.
			if (name == null) throw new VFArgumentNullException("name");
			if (serverDir == null) throw new VFArgumentNullException("serverDir");

			_Name = name;
			_Directory = serverDir;
			_Params = paramDic == null ? new VFJsonDictionary() : paramDic;
		}
		#endregion
		#region メソッド
		#endregion
	}
}
