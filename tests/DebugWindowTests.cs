using System;
using System.Linq;
using Host;
using LANNEZO.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The debug window and the game's scene portal list, registered by the startup
	/// controller and opened only where the config's IsDebug says so.
	/// </summary>
	[Collection("InProcess")]
	public class DebugWindowTests
	{
		private class DebugConfig : DoubtConfig
		{
			public override bool IsDebug { get { return true; } }
		}

		/// <summary>The game's startup controller with a config whose IsDebug is on.</summary>
		private class DebugStartupController : DoubtStartupController
		{
			protected override IVFSiteConfig Config { get { return new DebugConfig(); } }
		}

		static DebugWindowTests()
		{
			InProcessCollection.Start();
		}

		/// <summary>Starts the game as the host does, with the given startup controller.</summary>
		private static GameHost Start<T>() where T : DoubtStartupController
		{
			EngineLoop.Reset();
			// A new process has no permanent objects cached and no task running; the reset destroyed
			// those of an earlier start in this process.
			var statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
			((System.Collections.IDictionary)typeof(AbstractVFPermanent).GetField("InstanceDic", statics).GetValue(null)).Clear();
			typeof(VFAsyncTaskManager).GetField("RunningTask", statics).SetValue(null, null);
			SceneManager.SceneBuilder = name => new GameObject("SceneController").AddComponent<VFSceneController>();
			Resources.PrefabBuilder = Prefabs.Fill;
			new GameObject("Startup").AddComponent<T>();
			var host = new GameHost { Output = new System.IO.StringWriter(), FindTimeout = 5f };
			host.Wait(3f);
			return host;
		}

		/// <summary>
		/// After the first download, the portal's room search opens the room read from its own file
		/// (story_seek_hotel_desk_room.seek in the common download), its event character selection the
		/// selection read from its file; its my page entry moves to my page.
		/// </summary>
		[Fact]
		public void DebugConfigOpensTheWindowAndItsPortalMovesToMyPage()
		{
			GameHost host = Start<DebugStartupController>();
			// The boot settles on the start screen, which waits for the player; the first start runs the download.
			host.Wait(40f);
			foreach (string line in HostRun.FirstStart.Split('\n'))
			{
				host.Execute(line);
			}
			Assert.True(host.Tap("デバッグ\nボタン"), host.Dump());
			Assert.True(host.Tap("シーンポータル"), host.Dump());
			string portals = host.Dump();
			Assert.True(portals.Contains("\"マイページ\""), portals);
			// Its later entries lie below the screen until the list is dragged up to them.
			Action scrollDown = () => { for (int i = 0; i < 4; i++) host.Execute("drag up VFScenePortalButton"); };
			scrollDown();
			Assert.True(host.Tap("部屋捜し\n外部化"));
			host.Wait(20f);
			string room = host.Dump();
			Assert.IsType<StorySeekScene>(VFSceneManager.Scene);
			Assert.True(room.Contains("Ledger texture=") && !room.Contains("Could not connect"), room);
			// Its event character selection reads event_selection_chara_5112 from the common download too.
			scrollDown();
			Assert.True(host.Tap("イベキャラ選択"));
			host.Wait(20f);
			Assert.IsType<EventStorySelectionCharaScene>(VFSceneManager.Scene);
			Assert.True(host.Dump().Contains("EnterBtn texture= [tap]") && !host.Dump().Contains("Could not connect"), host.Dump());
			// Its two icons stand in their row (apart, at one height), not where each was built (-370, 0).
			var row = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.activeInHierarchy && o.name == "CharaIcon").Select(o => o.transform.localPosition).ToList();
			Assert.True(row.Count == 2 && row[0].y == row[1].y && row[0].y != 0f && row[0].x != row[1].x, host.Dump());
			Assert.True(host.Tap("マイページ"));
			host.Wait(30f);
			Assert.IsType<MyPageScene>(VFSceneManager.Scene);
		}

		[Fact]
		public void ReleaseConfigKeepsTheWindowClosed()
		{
			GameHost host = Start<DoubtStartupController>();
			Assert.DoesNotContain("デバッグ", host.Dump());
			Assert.Null(GameObject.Find(typeof(LANNEZO.DebugWindow.VFDebugWindowManager).FullName));
		}
	}
}
