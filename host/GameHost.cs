// The host example: does the Unity player's part for the game and no more. It loads the Startup
// scene, gives each later scene and each prefab what its file would hold, runs frames and takes
// typed commands (tap TEXT[#N], type NAME TEXT, swipe left|right NAME[#N], drag up|down|left|right NAME[#N], dump, wait SECONDS,
// back, link URL, send OBJECT METHOD TEXT, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LANNEZO.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public class GameHost
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Game seconds that tap and type wait for their object to appear.</summary>
		public float FindTimeout = 20f;

		public TextWriter Output = Console.Out;

		/// <summary>Loads the Startup scene: one GameObject with the game's startup controller,
		/// and the objects that native code sends messages to.</summary>
		public void Start()
		{
			EngineLoop.Reset();
			SceneManager.SceneBuilder = BuildScene;
			Resources.PrefabBuilder = Prefabs.Fill;
			new GameObject("Startup").AddComponent<DoubtStartupController>();
			new GameObject("TransferObject").AddComponent<TransferObject>();
			new GameObject("ThreeDTouchObject").AddComponent<ThreeDTouchObject>();
		}

		/// <summary>What a scene file holds: the scene controller, and for the story the scenario
		/// engine's objects.</summary>
		private static void BuildScene(string sceneName)
		{
			var root = new GameObject("SceneController");
			root.AddComponent<VFSceneController>();
			if (sceneName == "Story")
			{
				ScriptEngine.EngineStandIn.BuildScene(new GameObject("ScriptEngine"));
			}
		}

		/// <summary>Runs frames for the given game seconds, letting real HTTP answers arrive.</summary>
		public void Wait(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime)
			{
				Frame();
			}
		}

		/// <summary>Real milliseconds a frame takes at the least. The game's downloads and tasks hand
		/// over between worker threads, which poll every 50 to 100 real milliseconds, and the frames,
		/// so a download's length in game seconds grows with the frames' speed. At this pace game time
		/// runs no faster than 1/30 second per 2 real milliseconds on any machine, and the scripts'
		/// waits hold.</summary>
		public const double FrameMilliseconds = 2;

		private static readonly System.Diagnostics.Stopwatch RealTime = System.Diagnostics.Stopwatch.StartNew();

		/// <summary>Real time, in milliseconds, by which the frames run so far may have ended.</summary>
		private static double paced;

		private static void Frame()
		{
			EngineLoop.Frame(FrameTime);
			// Sleeps whole milliseconds while the frames are ahead of their pace; a slow stretch gives no credit to run faster after it.
			double now = RealTime.Elapsed.TotalMilliseconds;
			paced = Math.Max(paced, now - FrameMilliseconds) + FrameMilliseconds;
			Thread.Sleep(Math.Max(1, (int)(paced - now)));
		}

		/// <summary>Runs one command line; returns false on quit.</summary>
		public bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return true;
			}
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (verb)
			{
				case "quit":
					return false;
				case "wait":
					Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "dump":
					Output.Write(Dump());
					break;
				case "link":
					// A link with the game's URL scheme opened on the device: native code hands it to TransferObject.
					GameObject.Find("TransferObject").SendMessage("RegistTransferInfo", rest);
					Wait(FrameTime * 2);
					break;
				case "send":
					Send(rest.Split(' ', 3));
					break;
				case "back":
					EngineLoop.PressKey(KeyCode.Escape);
					Wait(FrameTime * 2);
					break;
				case "tap":
					Tap(rest);
					break;
				case "swipe":
					int gap = rest.IndexOf(' ');
					Swipe(rest.Substring(0, gap), rest.Substring(gap + 1));
					break;
				case "drag":
					int way = rest.IndexOf(' ');
					Drag(rest.Substring(0, way), rest.Substring(way + 1));
					break;
				case "type":
					int split = rest.IndexOf(' ');
					TypeText(split < 0 ? rest : rest.Substring(0, split), split < 0 ? "" : rest.Substring(split + 1));
					break;
				default:
					Output.WriteLine("unknown command: " + verb);
					break;
			}
			return true;
		}

		/// <summary>Sends OnClick to the active clickable object on screen whose label text, name, or sprite
		/// or texture name matches, waiting for it to appear.</summary>
		public bool Tap(string text)
		{
			GameObject target = WaitFor(() => FindClickable(text));
			if (target != null)
			{
				// A new button takes its enabled state in its first frames, as before a finger can reach it.
				Wait(FrameTime * 2);
				target = WaitFor(() => FindClickable(text));
			}
			if (target == null)
			{
				Output.WriteLine("tap: nothing clickable matches \"" + text + "\"");
				return false;
			}
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			// Longer than the game's button lock (VFButtonController.ButtonInhibitTime), as a finger would be.
			Wait(0.3f);
			return true;
		}

		/// <summary>A text handed to a named object's method, as native code's UnitySendMessage does
		/// (OBJECT METHOD [TEXT]).</summary>
		public bool Send(string[] message)
		{
			GameObject target = WaitFor(() => GameObject.Find(message[0]));
			if (target == null || message.Length < 2)
			{
				Output.WriteLine("send: no object named \"" + message[0] + "\" or no method");
				return false;
			}
			target.SendMessage(message[1], message.Length > 2 ? message[2] : "");
			Wait(FrameTime * 2);
			return true;
		}

		/// <summary>A finger pressed on the named object and moved half the screen left or right
		/// before it is lifted: NGUI sends OnPress(true), then OnPress(false).</summary>
		public bool Swipe(string direction, string name)
		{
			name = SplitNth(name, out int skip);
			GameObject target = WaitFor(() => Active().Where(o => o.name == name && o.GetComponent<VFFlickController>() != null).Skip(skip).FirstOrDefault());
			if (target == null)
			{
				Output.WriteLine("swipe: nothing to swipe named \"" + name + "\"");
				return false;
			}
			float y = Screen.height / 2f;
			float from = Screen.width * (direction == "left" ? 0.75f : 0.25f);
			EngineLoop.MovePointer(new Vector3(from, y, 0));
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Wait(FrameTime * 2);
			EngineLoop.MovePointer(new Vector3(Screen.width - from, y, 0));
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			Wait(0.5f);
			return true;
		}

		/// <summary>A finger pressed on the named object of a scroll view (one with a UIDragScrollView) and
		/// moved a quarter of the view's visible length up, down, left or right over a few frames before
		/// it is lifted: NGUI sends OnPress(true), OnDrag each frame, then OnPress(false).</summary>
		public bool Drag(string direction, string name)
		{
			name = SplitNth(name, out int skip);
			GameObject target = WaitFor(() => Active().Where(o => o.name == name && o.GetComponent<UIDragScrollView>() != null).Skip(skip).FirstOrDefault());
			UIScrollView view = target == null ? null : target.GetComponentInParent<UIScrollView>();
			if (view == null)
			{
				Output.WriteLine("drag: nothing to drag named \"" + name + "\"");
				return false;
			}
			// The view's visible length in the root's units, then in screen pixels (the root fits manualHeight units to the screen's height).
			bool across = direction == "left" || direction == "right";
			float length = (across ? view.panel.baseClipRegion.z : view.panel.baseClipRegion.w) / 4f * Screen.height / target.GetComponentInParent<UIRoot>().manualHeight;
			Vector3 step = new Vector3(across ? length / 4f : 0f, across ? 0f : length / 4f, 0f) * (direction == "left" || direction == "down" ? -1f : 1f);
			Vector3 finger = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			EngineLoop.MovePointer(finger);
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			for (int i = 0; i < 4; i++)
			{
				Frame();
				finger += step;
				EngineLoop.MovePointer(finger);
				target.SendMessage("OnDrag", (Vector2)step, SendMessageOptions.DontRequireReceiver);
			}
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			Wait(0.5f);
			return true;
		}

		/// <summary>Sets the value of the UIInput on the named object and fires its change and
		/// submit delegates.</summary>
		public bool TypeText(string name, string text)
		{
			GameObject target = WaitFor(() => Active().FirstOrDefault(o => o.name == name && o.GetComponent<UIInput>() != null)
				?? Active().FirstOrDefault(o => o.name == name && o.GetComponentInChildren<UIInput>() != null));
			UIInput input = target == null ? null : target.GetComponentInChildren<UIInput>();
			if (input == null)
			{
				Output.WriteLine("type: no input named \"" + name + "\"");
				return false;
			}
			input.value = text;
			input.Submit();
			Wait(FrameTime * 2);
			return true;
		}

		private GameObject WaitFor(Func<GameObject> find)
		{
			for (float t = 0; t <= FindTimeout; t += FrameTime)
			{
				GameObject found = find();
				if (found != null)
				{
					return found;
				}
				Frame();
			}
			return null;
		}

		private static IEnumerable<GameObject> Active()
		{
			return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.activeInHierarchy);
		}

		private static bool IsClickable(GameObject o)
		{
			var button = o.GetComponent<UIButton>();
			if (button != null)
			{
				return button.enabled && button.isEnabled;
			}
			return o.GetComponents<MonoBehaviour>().Any(c => c != null && c.enabled
				&& c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null);
		}

		/// <summary>The nearest clickable at or above each label whose text matches, so that a button
		/// inside another button is found itself.</summary>
		private static IEnumerable<GameObject> LabelOwners(Func<string, bool> match)
		{
			return Active().Select(o => o.GetComponent<UILabel>()).Where(l => l != null && match(Plain(l.text)))
				.Select(l => { Transform t = l.transform; while (t != null && !IsClickable(t.gameObject)) t = t.parent; return t?.gameObject; })
				.Where(o => o != null).Distinct();
		}

		/// <summary>"TEXT#N" takes the Nth of several objects that match alike (counted from 1): returns
		/// TEXT, and N - 1 as the number to skip.</summary>
		private static string SplitNth(string text, out int skip)
		{
			Match nth = Regex.Match(text, @"^(.+)#(\d+)$");
			skip = nth.Success ? int.Parse(nth.Groups[2].Value) - 1 : 0;
			return nth.Success ? nth.Groups[1].Value : text;
		}

		/// <summary>Whether a finger can reach the object: its widget (else its centre) lies at least in part
		/// within the screen, in the units of its UIRoot (manualHeight to the screen's height). A button the
		/// game builds off screen (ScreenUtil.OffscreenPosition) until its animation brings it in is not.</summary>
		private static bool OnScreen(GameObject o)
		{
			UIRoot root = o.GetComponentInParent<UIRoot>();
			if (root == null || root.manualHeight <= 0)
			{
				return true;
			}
			Vector3 at = o.transform.position - root.transform.position;
			Vector4 area = o.GetComponent<UIWidget>()?.drawingDimensions ?? default;
			float halfHeight = root.manualHeight / 2f, halfWidth = halfHeight * Screen.width / Screen.height;
			return at.x + area.x <= halfWidth && at.x + area.z >= -halfWidth && at.y + area.y <= halfHeight && at.y + area.w >= -halfHeight;
		}

		private static GameObject FindClickable(string text)
		{
			text = SplitNth(text, out int skip);
			var clickable = Active().Where(o => IsClickable(o) && OnScreen(o)).ToList();
			return LabelOwners(l => l == text).Where(OnScreen).Skip(skip).FirstOrDefault()
				?? clickable.Where(o => o.name == text).Skip(skip).FirstOrDefault()
				?? LabelOwners(l => l.Contains(text)).Where(OnScreen).Skip(skip).FirstOrDefault()
				?? clickable.Where(o => o.GetComponent<UISprite>()?.spriteName == text || o.GetComponent<UITexture>()?.mainTexture?.name == text).Skip(skip).FirstOrDefault();
		}

		/// <summary>A label's text without NGUI markup.</summary>
		public static string Plain(string text)
		{
			return text == null ? "" : Regex.Replace(text, @"\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?[bius]|/?sub|/?sup|/?url[^\]]*)\]", "");
		}

		/// <summary>The active tree: names, label texts, sprite and texture names.</summary>
		public string Dump()
		{
			var text = new StringBuilder();
			foreach (var root in Active().Where(o => o.transform.parent == null).OrderBy(o => o.name))
			{
				Dump(root, 0, text);
			}
			return text.ToString();
		}

		private static void Dump(GameObject o, int depth, StringBuilder text)
		{
			if (!o.activeInHierarchy)
			{
				return;
			}
			text.Append(' ', depth * 2).Append(o.name);
			var label = o.GetComponent<UILabel>();
			if (label != null)
			{
				text.Append(" \"").Append(Plain(label.text).Replace("\n", "\\n")).Append('"');
			}
			var sprite = o.GetComponent<UISprite>();
			if (sprite != null)
			{
				text.Append(" sprite=").Append(sprite.spriteName);
			}
			var texture = o.GetComponent<UITexture>();
			if (texture != null && texture.mainTexture != null)
			{
				text.Append(" texture=").Append(texture.mainTexture.name);
			}
			if (IsClickable(o))
			{
				text.Append(" [tap]");
			}
			text.Append('\n');
			for (int i = 0; i < o.transform.childCount; i++)
			{
				Dump(o.transform.GetChild(i).gameObject, depth + 1, text);
			}
		}
	}
}
