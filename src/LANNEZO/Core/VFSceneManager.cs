/*
 * Runs scene changes: assigning Scene destroys the current scene and marks a move. The next Update
 * that finds no pending async task runs the new scene's DAOs one after another, then loads its
 * Unity scene. Each resource manager's Save is called before the load and its unload step after,
 * so assets from the old scene are released only once the new one has loaded. Every Update also
 * watches the back key and applies the navigation bar setting once.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.Core
{
	public class VFSceneManager : AbstractVFPermanent
	{
		public VFSceneManager() { }

		public static VFSceneController SceneController
		{
			get { return GetInstance<VFSceneManager>()._SceneController; }
			set { GetInstance<VFSceneManager>()._SceneController = value; }
		}
		private VFSceneController _SceneController;

		public static IVFScene Scene
		{
			get { return GetInstance<VFSceneManager>()._Scene; }
			// The replaced scene stays in OldScene until the move finishes, so the back-key flag
			// keeps applying to it during the transition.
			set
			{
				Debug.Log("NextScene : " + value.GetType().Name);

				// 前画面削除
				OldScene = GetInstance<VFSceneManager>()._Scene;
				if (OldScene != null)
				{
					OldScene.Destroy();
				}

				// 次画面を登録
				GetInstance<VFSceneManager>()._Scene = value;
				GetInstance<VFSceneManager>()._IsMove = true;
			}
		}
		private IVFScene _Scene;

		private static IVFScene OldScene
		{
			get { return GetInstance<VFSceneManager>()._OldScene; }
			set { GetInstance<VFSceneManager>()._OldScene = value; }
		}
		private IVFScene _OldScene;

		public static GameObject MainCamera
		{
			get
			{
				return SceneController == null ? null : SceneController.MainCamera;
			}
		}


		public static bool IsBackKeyEnabled
		{
			get
			{
				// Without a scene controller camera, the back key counts as disabled.
				if (MainCamera == null)
				{
					return false;
				}
				IVFScene scene = OldScene ?? Scene;
				return scene.IsBackKeyEnabled;
			}
			set
			{
				IVFScene scene = OldScene ?? Scene;
				scene.IsBackKeyEnabled = value;
			}
		}

		private bool _IsMove;

		private static bool IsMove { get { return GetInstance<VFSceneManager>()._IsMove; } }

		private bool IsNavigationBarSet;

		private IList<IVFDao> DaoList;
		private int DaoIndex;

		private void Update()
		{
			try
			{
				OnUpdate();
			}
			catch (Exception ex)
			{
				VFSettingManager.Delegate.HandleError(ex);
			}
		}

		private void MoveScene()
		{
			StartCoroutine(MoveSceneCoroutine());
		}

		private IEnumerator MoveSceneCoroutine()
		{
			// メインカメラを削除
			_SceneController = null;

			// 画像リソース削除テーブルが存在するか検索
			VFAtlasManager.Save();

			// テクスチャリソース削除テーブルが存在するか検索
			VFTextureManager.Save();

			// リソース削除テーブルが存在するか検索
			VFResourceManager.Save();

			// アセットバンドル削除テーブルが存在するか検索
			VFAssetBundleManager.Save();

			// 前画面情報を削除
			OldScene = null;

			// バックキー入力可能にする
			IsBackKeyEnabled = true;

			// 次の画面に移動
			AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Scene.Name);

			// Yields once per frame until the asynchronous load reports done.
			while (!async.isDone)
			{
				yield return 0;
			}

			// 未使用リソース削除テーブルが存在するか検索
			VFAtlasManager.UnloadBeforeAtlas();

			// テクスチャリソース削除テーブルが存在するか検索
			VFTextureManager.UnloadBeforeTexture();

			// リソース削除テーブルが存在するか検索
			VFResourceManager.UnloadBeforeResource();

			// アセットバンドル削除テーブルが存在するか検索
			VFAssetBundleManager.UnloadBeforeAssetBundle();

			// ボタン操作を可能にする
			VFButtonController.IsInhibit = false;
		}

		private void OnUpdate()
		{
			// バックキーイベントを検知
			DetectBackKeyEvent();

			// ナビゲーションバー設定の適用
			if (!IsNavigationBarSet)
			{
				VFSettingManager.Config.NavigationBarStatus.SetVisiblity();
				IsNavigationBarSet = true;
			}

			// A move waits here until VFAsyncTaskManager has no task, then starts the DAO chain
			// once.
			if (!_IsMove)
			{
				return;
			}

			// 処理が残っていたら処理を終了
			if (VFAsyncTaskManager.HasTask())
			{
				return;
			}

			// フラグを下げる
			_IsMove = false;

			// リストを作成
			DaoList = MergeDaoList();

			// インデックスの初期化
			DaoIndex = 0;

			// Daoを実行
			ExecuteDao();
		}

		private IList<IVFDao> MergeDaoList()
		{
			List<IVFDao> list = new List<IVFDao>();

			// Sceneが存在しない場合は空のリストを返却
			if (Scene != null)
			{
				// 初期Daoの取得と格納
				IVFDao initialDao = Scene.InitialDao;
				if (initialDao != null)
				{
					list.Add(initialDao);
				}

				// 追加Dao達の取得と格納
				IList<IVFDao> additionalDaoList = Scene.AdditionalDaoList;
				if (additionalDaoList != null)
				{
					list.AddRange(additionalDaoList);
				}
			}

			return list;
		}

		/// <summary>
		/// Rebuilds the list on each step and runs the DAO at DaoIndex; its callback advances only
		/// on a true result, so a false result stops the chain and MoveScene is never reached. With
		/// an initial DAO and two additional ones, three steps run and the fourth call moves the
		/// scene.
		/// </summary>
		private void ExecuteDao()
		{
			DaoList = MergeDaoList();

			// Daoがあるか確認
			if (DaoIndex < DaoList.Count)
			{
				IVFDao dao = DaoList[DaoIndex];
				// インデックスを増やす
				DaoIndex++;
				dao.Execute(result =>
				{
					// 処理が正常に終了したら次に進む
					if (result)
					{
						ExecuteDao();
					}
				});
			}
			else
			{
				MoveScene();
			}
		}

		private void DetectBackKeyEvent()
		{
			if (!IsBackKeyEnabled)
			{
				return;
			}

			// アンドロイドのバックキーイベントの検出
			if (Input.GetKeyUp(KeyCode.Escape) && VFSettingManager.Delegate.OnBackKeyEvent != null)
			{
				VFSettingManager.Delegate.OnBackKeyEvent(() =>
				{
					IsBackKeyEnabled = true;
				});
				IsBackKeyEnabled = false;
			}
		}
	}
}
