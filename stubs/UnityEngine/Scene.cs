// Stand-in for the Unity engine (UnityEngine): transforms, scenes, application, preferences, screen and device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		// World values add up the parents' local positions; rotations compose.
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, which applies the parent's
			// full rotation, scale and position to localPosition to give the world position.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		internal Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, _parent)) return;
			bool was = gameObject.Live;
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) { position = world; rotation = worldRotation; }
			EngineLoop.ActiveChanged(gameObject, was);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Japanese = 22 }

	/// <summary>An Android device whose data folders lie under DOUBT_DATA_DIR (default ~/.doubt).</summary>
	public static class Application
	{
		static string Dir(string sub)
		{
			string root = Environment.GetEnvironmentVariable("DOUBT_DATA_DIR");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".doubt");
			string dir = Path.Combine(root, sub);
			Directory.CreateDirectory(dir);
			return dir;
		}
		public static string persistentDataPath { get { return Dir("files"); } }
		public static string temporaryCachePath { get { return Dir("cache"); } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string version { get { return "1.0.0"; } }
		/// <summary>
		/// Language and reachability are fixed here, unlike Unity, which reads them from the
		/// device.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Quit and OpenURL only write to the log, unlike Unity, where Quit closes the player and
		/// OpenURL opens the address on the device.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}

	/// <summary>Preferences kept in a file in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				return values;
			}
		}

		/// <summary>
		/// Each change is written to the file at once, unlike Unity, which writes preferences to
		/// disk on Save or when the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values)); }
		// Tests point DOUBT_DATA_DIR elsewhere; the next read loads that folder's file.
		internal static void Reload() { values = null; }
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static bool fullScreen { get; set; } = true;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "00000000-0000-0000-0000-000000000000"; } }
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Loads a scene on the next frame: destroys what is not kept, then calls SceneBuilder.</summary>
	public static class SceneManager
	{
		static Scene active;

		/// <summary>Host hook: called with the scene name so the host can create what the scene file held.</summary>
		public static Action<string> SceneBuilder;

		public static Scene GetActiveScene() { return active; }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			EngineLoop.nextFrame.Add(() =>
			{
				foreach (GameObject g in EngineLoop.objects.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.kept && !g.asset) EngineLoop.DestroyNow(g);
				active = new Scene { name = sceneName };
				SceneBuilder?.Invoke(sceneName);
				op.isDone = true;
			});
			return op;
		}

		internal static void Reset() { SceneBuilder = null; active = default(Scene); }
	}
}
