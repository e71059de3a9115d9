// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj, float t = 0f) { if (!(obj is null)) EngineLoop.doomed.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of the object's hierarchy as kept, whereas Unity applies
			// DontDestroyOnLoad only to root objects and components on them, and logs a warning
			// for a child.
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c) { CopyFields(c, (Component)pair.Value, map); ((Component)pair.Value).Cloned(); }
			clone.name = src.name + "(Clone)";
			EngineLoop.Wake(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelf_ = src.activeSelf;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform ft)
			{
				Transform tt = (Transform)to;
				tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
				return;
			}
			if (from is Behaviour fb) ((Behaviour)to)._enabled = fb._enabled;
			// Every instance field not marked NonSerialized is copied, private ones without
			// SerializeField included, with references into the cloned tree remapped, whereas
			// Unity's Instantiate copies only serialized fields and leaves the others at their
			// defaults.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out Object n)) return n;
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) c.Add(Remap(x, map));
				return c;
			}
			return v;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> live = EngineLoop.objects.Where(g => g.Live);
			IEnumerable<Object> found = type == typeof(GameObject) ? live : live.SelectMany(g => g.components);
			Object[] list = found.Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, list.Length);
			Array.Copy(list, result, list.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, kept, asset;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			asset = Resources.building > 0;
			_transform = (Transform)Attach(new Transform(), false);
			EngineLoop.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); } }
		// Active in a scene: prefab assets (Resources) never run their behaviours.
		internal bool Live { get { return activeInHierarchy && !_transform.root.gameObject.asset && !destroyed; } }

		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			bool was = Live;
			activeSelf_ = value;
			EngineLoop.ActiveChanged(this, was);
		}

		internal Component Attach(Component c, bool wake)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
			if (wake && Live) EngineLoop.WakeComponent((Behaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			return Attach(c, c is Behaviour);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in _transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return Tree(includeInactive).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t._parent)
			{
				T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= EngineLoop.Call(c, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				// "A/B" finds A anywhere in the hierarchy; "/A/B" only among the roots.
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in EngineLoop.objects.ToArray())
					if (root.Live && (name[0] != '/' || root.transform.parent == null) && root.name == parts[0])
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.Live) return t.gameObject;
					}
				return null;
			}
			return EngineLoop.objects.FirstOrDefault(g => g.Live && g.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		internal virtual void Cloned() { }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true, awakened, live, started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (value && go != null && go.Live) EngineLoop.WakeComponent(this);
				else if (!value && live) { live = false; EngineLoop.Call(this, "OnDisable"); }
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine); }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineLoop.routines) if (c.owner == this && c.root == routine) c.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	// Like the engine's, it is itself an enumerator, so a coroutine polls keepWaiting once a frame.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
