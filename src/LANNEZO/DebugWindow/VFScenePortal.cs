/*
 * Holds a portal's display name, an optional scene factory and an optional preparation action;
 * Scene calls the factory anew on every read and returns null when no factory was given.
 */
using System;

using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
	/// <summary>
	/// <see cref="VFScenePortalBuildHelper"/> の リストで使用される オブジェクト
	/// </summary>
	public class VFScenePortal : IVFScenePortal
	{
		#region 宣言
		private string _Name;

		private Func<IVFScene> _Scene;

		private Action _Prepare;
		#endregion
		#region プロパティ
		#endregion
		#region プロパティオーバーライド
		public string Name
		{
			get { return _Name; }
		}

		public IVFScene Scene
		{
			get { return _Scene == null ? null : _Scene(); }
		}

		public Action Prepare
		{
			get { return _Prepare; }
		}
		#endregion
		#region コンストラクタ
		public VFScenePortal(string name, Func<IVFScene> scene, Action prepare = null)
		{
			_Name = name;
			_Scene = scene;
			_Prepare = prepare;
		}
		#endregion
		#region メソッド
		#endregion
	}
}
