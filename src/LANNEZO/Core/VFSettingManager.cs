/*
 * Holds the site config, builder and delegate on the shared instance. When its value is unset,
 * each getter starts an asynchronous load of the Startup scene but still returns null, so callers
 * in the same frame get null.
 */
using UnityEngine.SceneManagement;

namespace LANNEZO.Core
{
	public class VFSettingManager : AbstractVFPermanent
	{
		public VFSettingManager() { }

		public static IVFSiteConfig Config
		{
			get
			{
				IVFSiteConfig config = GetInstance<VFSettingManager>()._Config;
				if (config == null)
				{
					// ゲーム配置用のシーンに変更
					SceneManager.LoadSceneAsync("Startup");
				}
				return config;
			}
			set { GetInstance<VFSettingManager>()._Config = value; }
		}
		private IVFSiteConfig _Config;

		public static IVFSiteBuilder Builder
		{
			get
			{
				IVFSiteBuilder builder = GetInstance<VFSettingManager>()._Builder;
				if (builder == null)
				{
					// ゲーム配置用のシーンに変更
					SceneManager.LoadSceneAsync("Startup");
				}
				return builder;
			}
			set { GetInstance<VFSettingManager>()._Builder = value; }
		}
		private IVFSiteBuilder _Builder;

		public static IVFSiteDelegate Delegate
		{
			get
			{
				IVFSiteDelegate delegate_ = GetInstance<VFSettingManager>()._Delegate;
				if (delegate_ == null)
				{
					// ゲーム配置用のシーンに変更
					SceneManager.LoadSceneAsync("Startup");
				}
				return delegate_;
			}
			set { GetInstance<VFSettingManager>()._Delegate = value; }
		}
		private IVFSiteDelegate _Delegate;
	}
}
