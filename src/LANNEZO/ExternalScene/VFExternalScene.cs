/*
 * Describes a scene, either from a single DAO or from a JSON dictionary. VFJsonAnalyzer turns each
 * optional key of that dictionary into a DAO, a DAO list, BGM, a panel list, or the init and
 * destroy actions. The overridden properties return whatever was set, and null where a key was
 * absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	public class VFExternalScene : AbstractVFScene
	{
		#region 宣言
		private IVFDao _Dao;

		private IList<IVFDao> _DaoList;

		private IVFResourceBGM _BGM;

		private IList<IVFPanelBuilder> _PanelList;

		private Action _Init;

		private Action _Destroy;
		#endregion
		#region プロパティ
		/// <summary>
		/// Write-only; the value must not be null, since ContainsKey is called on it directly. Each
		/// key is checked on its own, so any subset may be present.
		/// </summary>
		private VFJsonDictionary SceneJsonDic
		{
            set
			{
				if (value.ContainsKey(VFExternalSceneKey.dao)) this._Dao = VFJsonAnalyzer.ConvertDao(value.GetJsonDic(VFExternalSceneKey.dao));

				if (value.ContainsKey(VFExternalSceneKey.dao_list)) this._DaoList = VFJsonAnalyzer.ConvertDaoList(value.GetJsonArray(VFExternalSceneKey.dao_list));

				if (value.ContainsKey(VFExternalSceneKey.bgm)) this._BGM = VFJsonAnalyzer.ConvertBGM(value.GetJsonDic(VFExternalSceneKey.bgm));

				if (value.ContainsKey(VFExternalSceneKey.panel_list)) this._PanelList = VFJsonAnalyzer.ConvertPanelList(value.GetJsonArray(VFExternalSceneKey.panel_list));

				// Only the Process member of the converted result is kept.
				if (value.ContainsKey(VFExternalSceneKey.init)) this._Init = VFJsonAnalyzer.ConvertDelegate(value.GetJsonArray(VFExternalSceneKey.init)).Process;

				if (value.ContainsKey(VFExternalSceneKey.destroy)) this._Destroy = VFJsonAnalyzer.ConvertDelegate(value.GetJsonArray(VFExternalSceneKey.destroy)).Process;
			}
        }
        #endregion
        #region プロパティオーバーライド
		protected override IVFDao Dao
        {
			get { return _Dao; }
        }

		protected override IList<IVFDao> DaoList
        {
			get { return _DaoList; }
        }

        public override IVFResourceBGM BGM
        {
            get { return _BGM; }
        }

        public override IList<IVFPanelBuilder> PanelList
        {
			get { return _PanelList; }
        }
        #endregion
        #region コンストラクタ
		/// <summary>
		/// With this constructor only Dao is set; the other properties stay null, and Init and
		/// Destroy do nothing.
		/// </summary>
		public VFExternalScene(IVFDao dao)
		{
			_Dao = dao;
		}

		public VFExternalScene(VFJsonDictionary sceneJsonDic)
		{
			this.SceneJsonDic = sceneJsonDic;
		}
        #endregion
        #region メソッド
        #endregion
        #region メソッドオーバーライド
		/// <summary>
		/// シーンの初期化
		/// </summary>
		public override void Init()
		{
			// A scene without an init entry does nothing on Init.
			if (_Init == null) return;

			_Init();
		}

		/// <summary>
		/// シーンの後始末
		/// </summary>
		public override void Destroy()
		{
			if (_Destroy == null) return;

			_Destroy();
		}
		#endregion
	}
}
