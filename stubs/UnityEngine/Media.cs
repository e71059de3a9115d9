// Stand-in for the Unity engine (UnityEngine): assets and media (textures, sound, animation, bundles, Resources) as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Point, Bilinear }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum AudioDataLoadState { Unloaded, Loaded }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	/// <summary>Keeps the size, read from PNG or JPEG data; nothing is drawn.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; name = ""; }
		public void Apply() { }

		internal bool Load(byte[] data)
		{
			int w = 0, h = 0;
			if (data != null && data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = BigEndian(data, 16, 4); h = BigEndian(data, 20, 4);
			}
			else if (data != null && data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				// JPEG: walk the segments to a start-of-frame marker.
				for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2, 2))
					if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xCF && data[i + 1] != 0xC4 && data[i + 1] != 0xC8 && data[i + 1] != 0xCC)
					{
						h = BigEndian(data, i + 5, 2); w = BigEndian(data, i + 7, 2);
						break;
					}
			}
			// Data that is no image gives the engine's small placeholder.
			bool ok = w > 0 && h > 0;
			width = ok ? w : 8; height = ok ? h : 8;
			return ok;
		}

		static int BigEndian(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }
	}

	public static class ImageConversion
	{
		public static bool LoadImage(Texture2D tex, byte[] data) { return tex.Load(data); }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public int renderQueue { get; set; }
	}

	/// <summary>A blank clip: it plays silently for its length.</summary>
	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
	}

	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public void Play() { playing = clip != null; startedAt = Time.time; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour { }

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	/// <summary>A blank clip of one second (a host may give it the length its asset has); events added to it are kept.</summary>
	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> list = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get { return list.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { list.Add(evt); }
	}

	/// <summary>Plays a clip by advancing its time each frame and sends its events as time passes them.</summary>
	public class Animation : Behaviour
	{
		internal static readonly List<Animation> all = new List<Animation>();
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float time;

		public Animation() { all.Add(this); }
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
			if (this.clip == null) this.clip = clip;
		}

		public bool Play(string animation)
		{
			AnimationClip c = clips.TryGetValue(animation, out c) ? c : clip != null && clip.name == animation ? clip : null;
			if (c == null) return false;
			if (c != playing) time = 0f;
			playing = c;
			return true;
		}

		// The default clip plays by itself when the object becomes active, unless playAutomatically is off.
		void OnEnable() { if (playAutomatically && clip != null && playing == null) Play(clip.name); }

		internal override void Cloned() { clips = new Dictionary<string, AnimationClip>(clips); }

		internal void Tick(float dt)
		{
			AnimationClip c = playing;
			if (c == null) return;
			float from = time;
			time += dt;
			foreach (AnimationEvent ev in c.events)
				if (ev.time > from && ev.time <= time || from == 0f && ev.time == 0f)
					SendMessage(ev.functionName, ev);
			if (playing == c && time >= c.length) { playing = null; time = 0f; }
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		internal override void Cloned() { bools = new Dictionary<string, bool>(bools); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
	}

	/// <summary>A bundle of blank placeholders: every asset asked for exists.</summary>
	public class AssetBundle : Object
	{
		internal AssetBundle() { name = ""; }
		public Object LoadAsset(string name, Type type) { return Resources.Placeholder(name, type); }
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	/// <summary>
	/// Every resource exists: a GameObject is a fresh prefab named after the path's last segment, given to
	/// the host's PrefabBuilder; other types are blank placeholders.
	/// </summary>
	public static class Resources
	{
		/// <summary>Host hook: called with the resource path and a fresh empty prefab to fill.</summary>
		public static Action<string, GameObject> PrefabBuilder;
		// Objects made while the host fills a prefab belong to the prefab asset, not to the scene.
		internal static int building;

		public static T Load<T>(string path) where T : Object { return (T)Placeholder(path, typeof(T)); }
		// The game loads untyped only for sounds.
		public static Object Load(string path) { return Placeholder(path, typeof(AudioClip)); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		internal static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Placeholder(path, typeof(GameObject))).GetComponent(type);
			if (type == typeof(GameObject))
			{
				var go = new GameObject(name) { asset = true };
				building++;
				try { PrefabBuilder?.Invoke(path, go); }
				finally { building--; }
				return go;
			}
			Object asset = type == typeof(Texture2D) ? new Texture2D(2, 2, TextureFormat.ARGB32, false) : (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}
}

namespace UnityEngine.UI
{
	// The game imports this namespace but uses none of its members.
	public class Text : Behaviour { }
}
