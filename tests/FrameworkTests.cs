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
	}

	/// <summary>
	/// The framework's own jobs run in this process, with the site's config, builder and delegate
	/// registered as the startup controller registers them and the server stand-in on a free port.
	/// </summary>
	[Collection("InProcess")]
	public class FrameworkTests
	{
		static FrameworkTests()
		{
			Environment.SetEnvironmentVariable("DOUBT_DATA_DIR", HostRun.NewDataDir());
			var server = GameServer.Server.Start(0);
			Environment.SetEnvironmentVariable("DOUBT_SERVER_URL", server.BaseUrl);
			// The framework's managers keep themselves in statics, so the scene is set up once.
			EngineLoop.Reset();
			VFSettingManager.Config = new DoubtConfig();
			VFSettingManager.Builder = new DoubtBuilder();
			VFSettingManager.Delegate = new DoubtDelegate();
			Resources.PrefabBuilder = Host.Prefabs.Fill;
			new GameObject("SceneController").AddComponent<VFSceneController>();
		}

		private static GameObject NewScene()
		{
			return new GameObject("UIRoot");
		}

		/// <summary>Runs frames until done, for at most the given real seconds, since the
		/// framework's HTTP runs on its own thread.</summary>
		private static void RunUntil(Func<bool> done, float seconds = 10f)
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds && !done())
			{
				EngineLoop.Frame(1f / 30f);
				System.Threading.Thread.Sleep(1);
			}
		}

		[Fact]
		public void HttpDaoGetsItsResultFromTheServer()
		{
			NewScene();
			PolicyDto policy = null;
			new PolicyDao(dto => policy = dto).Execute();
			RunUntil(() => policy != null);
			Assert.NotNull(policy);
			Assert.StartsWith("Terms of Use", policy.PolicyTextList[0]);
			// 12 lines make a page of 10 and one of 2.
			Assert.Equal(2, policy.PolicyTextList.Count);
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
	}
}
