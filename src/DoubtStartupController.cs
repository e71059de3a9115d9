using UnityEngine;

using LANNEZO.Core;
using LANNEZO.DebugWindow;

/// <summary>
/// The controller that the Startup scene holds: it hands the site's config, builder and delegate
/// to the framework, which then moves to the config's StartScene.
/// </summary>
public class DoubtStartupController : AbstractVFStartupController {

	protected override IVFSiteConfig Config {
		get {
			return new DoubtConfig();
		}
	}

	protected override IVFSiteBuilder Builder {
		get {
			return new DoubtBuilder();
		}
	}

	protected override IVFSiteDelegate Delegate {
		get {
			return new DoubtDelegate();
		}
	}

	/// <summary>
	/// Registers the debug window with the game's scene portal list; the window itself opens only
	/// where the config's IsDebug says so.
	/// </summary>
	protected override void Init() {
		VFDebugWindowManager.NameAndDepth = PanelDepth.DebugWindow;
		VFDebugWindowManager.ScenePortal = new VFScenePortalBuildHelper(ScenePortal.PortalList);
		VFDebugWindowManager.Create();
	}
}
