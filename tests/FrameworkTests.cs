using System;
using System.Collections.Generic;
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
		/// framework's managers keep themselves in statics, so the task manager is made anew, with
		/// no task of an earlier test running.</summary>
		private static GameObject NewScene()
		{
			VFSettingManager.Config = new DoubtConfig();
			VFSettingManager.Builder = new DoubtBuilder();
			VFSettingManager.Delegate = new DoubtDelegate();
			Resources.PrefabBuilder = Host.Prefabs.Fill;
			new GameObject("SceneController").AddComponent<VFSceneController>();
			VFAsyncTaskManager.HasTask();
			AbstractVFPermanent.ReCreatePermanent<VFAsyncTaskManager>();
			typeof(VFAsyncTaskManager).GetField("RunningTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			return new GameObject("UIRoot");
		}

		private static void RunUntil(Func<bool> done, float seconds)
		{
			for (float t = 0; t < seconds && !done(); t += 1f / 30f)
			{
				EngineLoop.Frame(1f / 30f);
			}
		}

		/// <summary>Runs the task and frames until done, for at most 10 seconds of real time, since
		/// its worker thread polls in real time. The first frame lets the task manager that NewScene
		/// replaced go, with any task it would start.</summary>
		private static void RunTask(AbstractVFAsyncTask task, Func<bool> done)
		{
			EngineLoop.Frame(1f / 30f);
			task.Execute();
			var clock = System.Diagnostics.Stopwatch.StartNew();
			while (!done() && clock.Elapsed.TotalSeconds < 10)
			{
				EngineLoop.Frame(1f / 30f);
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>A request whose Cgi fails once on the UI thread, where the request is started.</summary>
		private class StartFailsOnceDao : AbstractVFHttpConnectDao<string, string>
		{
			private class FailsOnceCgi : AbstractVFCgi
			{
				private bool Failed;
				protected override IVFDirectory Directory { get { return ApServer.WebRoot; } }
				public override string Name { get { return "policy_api.php"; } }
				public override Dictionary<string, string> Headers
				{
					get
					{
						if (!Failed)
						{
							Failed = true;
							throw new InvalidOperationException("headers");
						}
						return base.Headers;
					}
				}
			}

			private readonly IVFCgi FailsOnce = new FailsOnceCgi();

			public StartFailsOnceDao(Action<string> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate)
				: base(callback, errorDelegate) { }

			protected override IVFCgi Cgi { get { return FailsOnce; } }
			protected override string ConvertResult(string result) { return result; }
			protected override string GetResult(string json) { return json; }
			protected override bool CheckResultCorrect(string result, VFAsyncTaskOperation operation) { return true; }
		}

		/// <summary>The worker waits for the answer of the request its UI step starts; when that
		/// step fails, the error delegate's Retry starts the request again and the task ends.</summary>
		[Fact]
		public void RequestWhoseStartFailsEndsAfterRetry()
		{
			NewScene();
			string answer = null;
			int errors = 0;
			RunTask(new StartFailsOnceDao(result => answer = result, (operation, count, e) => { errors++; operation.Retry(); }), () => answer != null);
			Assert.Equal(1, errors);
			Assert.NotNull(answer);
		}

		/// <summary>An lwf object of an external scene's JSON is built as an LWF player of its file.</summary>
		[Fact]
		public void JsonLwfObjectIsBuiltAsItsLwf()
		{
			var root = NewScene();
			LANNEZO.ExternalScene.VFJsonAnalyzer.CreateGameObject(new VFJsonDictionary(
				"{\"type\":\"game_object\",\"object_type\":\"lwf\",\"name\":\"Effect\"," +
				"\"lwf\":{\"file_name\":\"doubt_effmov_00_survey_start.bytes\",\"root\":\"Resources\",\"path\":\"Lwf\"}}"), root);
			EngineLoop.Frame(1f / 30f);
			Assert.Contains("doubt_effmov_00_survey_start", GameObject.Find("Effect").GetComponent<LANNEZO.Lwf.VFLwfController>().Path);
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
			ReceiveBoxWholeReceiveDto received = null;
			RunTask(new ReceiveBoxWholeReceiveDao(dto => received = dto), () => received != null);
			// The answer's stamina total (5), not the part recovered (1).
			Assert.Equal(5, SessionManager.UserStatus.Stamina);
		}
	}
}
