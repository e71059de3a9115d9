using System;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Tests that run the engine in this process share its statics, so they run one at a time.</summary>
	[CollectionDefinition("InProcess", DisableParallelization = true)]
	public class InProcessCollection
	{
		private static GameServer.Server Server;

		/// <summary>One data folder and one server stand-in for the process, since the game reads
		/// the server's address once.</summary>
		public static void Start()
		{
			if (Server != null)
			{
				return;
			}
			Environment.SetEnvironmentVariable("DOUBT_DATA_DIR", HostRun.NewDataDir());
			Server = GameServer.Server.Start(0);
			Environment.SetEnvironmentVariable("DOUBT_SERVER_URL", Server.BaseUrl);
		}
	}

	/// <summary>
	/// The framework's own builders run in this process, with the site's config, builder and
	/// delegate registered as the startup controller registers them.
	/// </summary>
	[Collection("InProcess")]
	public class FrameworkTests
	{
		static FrameworkTests()
		{
			InProcessCollection.Start();
			EngineLoop.Reset();
		}

		/// <summary>Registers the site's settings as the startup controller does and gives the
		/// scene what its file holds. Other in-process tests may have reset the engine, and the
		/// framework's managers keep themselves in statics, so the task manager is made anew.</summary>
		private static GameObject NewScene()
		{
			VFSettingManager.Config = new DoubtConfig();
			VFSettingManager.Builder = new DoubtBuilder();
			VFSettingManager.Delegate = new DoubtDelegate();
			Resources.PrefabBuilder = Host.Prefabs.Fill;
			new GameObject("SceneController").AddComponent<VFSceneController>();
			VFAsyncTaskManager.HasTask();
			AbstractVFPermanent.ReCreatePermanent<VFAsyncTaskManager>();
			return new GameObject("UIRoot");
		}

		private static void RunUntil(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 1f / 30f)
			{
				EngineLoop.Frame(1f / 30f);
			}
		}

		[Fact]
		public void ButtonBuiltByTheFrameworkRunsItsActionWhenTapped()
		{
			var root = NewScene();
			int clicks = 0;
			GameObject button = null;
			new VFButtonBuilder(gameObject => button = gameObject) {
				Name = "Button",
				Width = 100,
				Height = 40,
				OnClick = () => clicks++,
			}.Create(root);
			EngineLoop.Frame(1f / 30f);
			button.SendMessage("OnClick");
			Assert.Equal(1, clicks);
			// A second tap inside the inhibit time after the first is ignored.
			button.SendMessage("OnClick");
			Assert.Equal(1, clicks);
		}

		[Fact]
		public void BuilderWaitsForItsAnimationToEnd()
		{
			var root = NewScene();
			bool ended = false;
			new VFGameObjectBuilder {
				Name = "Popup",
				Animation = new PopupAnimation(),
				OnAnimationEnd = () => ended = true,
			}.Create(root);
			Assert.False(ended);
			RunUntil(() => ended, 5f);
			Assert.True(ended);
		}

		[Fact]
		public void WholeReceiveKeepsTheServersStaminaTotal()
		{
			NewScene();
			// The task manager made anew takes tasks from the next frame on.
			EngineLoop.Frame(1f / 30f);
			ReceiveBoxWholeReceiveDto received = null;
			new ReceiveBoxWholeReceiveDao(dto => received = dto).Execute();
			var clock = System.Diagnostics.Stopwatch.StartNew();
			while (received == null && clock.Elapsed.TotalSeconds < 30)
			{
				EngineLoop.Frame(1f / 30f);
				System.Threading.Thread.Sleep(1);
			}
			// The answer's stamina total (5), not the part recovered (1).
			Assert.Equal(5, SessionManager.UserStatus.Stamina);
		}
	}
}
