// Stand-in for the Unity engine (UnityEngine): the Android bridge as a plain device whose calls return defaults; the billing and movie activities and the price query answer through the game's callback.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Test setting: the purchase activity answers "paid" only when Paid is set, else "cancelled by the user".</summary>
	public static class AndroidBilling
	{
		public static bool Paid;
	}

	public delegate void AndroidJavaRunnable();

	/// <summary>
	/// A Java object on no device: calls return defaults, except that object results are fresh dummies
	/// and strings are empty, so chained calls go on. Calls are remembered by method name.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly Dictionary<string, object[]> calls = new Dictionary<string, object[]>();

		public AndroidJavaObject(string className, params object[] args)
		{
			// new java.io.File(parent, child) or new java.io.File(path)
			if (className == "java.io.File" && args.Length > 0)
				path = args[0] is AndroidJavaObject parent ? parent.path + (args.Length > 1 && (args[1] as string ?? "") != "" ? "/" + args[1] : "") : args[0] as string ?? "";
		}

		public void Call(string methodName, params object[] args) { Called(methodName, args); }
		// A java.io.File's path: getFilesDir gives the app's files folder, Application.persistentDataPath,
		// which Environment.getExternalStorageDirectory gives as well.
		string path = "";

		public T Call<T>(string methodName, params object[] args)
		{
			Called(methodName, args);
			if (methodName == "getFilesDir") return (T)(object)new AndroidJavaObject("java.io.File") { path = Application.persistentDataPath };
			if (methodName == "getAbsolutePath" || methodName == "getPath") return (T)(object)path;
			return Default<T>();
		}
		public void CallStatic(string methodName, params object[] args)
		{
			// The store's price query answers every product at one stand-in price, to each object of the named query.
			if (methodName != "getItemPrice" || args.Length < 2 || !(args[1] is string json)) return;
			JsonElement root = JsonDocument.Parse(json).RootElement;
			string objectName = root.GetProperty("return_object_name").GetString(), method = root.GetProperty("return_method_name").GetString();
			string reply = "{" + JsonSerializer.Serialize(root.GetProperty("product_number").GetString()) + ":\"$0.99\"}";
			Answer(0f, () => { foreach (GameObject g in EngineLoop.objects.ToArray()) if (g.Live && g.name == objectName) g.SendMessage(method, reply, SendMessageOptions.DontRequireReceiver); });
		}
		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName == "getExternalStorageDirectory") return (T)(object)new AndroidJavaObject("java.io.File", Application.persistentDataPath);
			return Default<T>();
		}
		public T GetStatic<T>(string fieldName) { return Default<T>(); }
		public void Dispose() { }

		static T Default<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		void Called(string methodName, object[] args)
		{
			calls[methodName] = args;
			if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable run)
				EngineLoop.nextFrame.Add(() => run());
			else if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
				intent.Started();
		}

		// An intent for the purchase or movie activity: its JSON extra names the object and method to answer.
		// The movie activity answers that the movie was played to its end after MovieSeconds of game time.
		void Started()
		{
			if (!calls.TryGetValue("setClassName", out object[] names) || names.Length < 2) return;
			bool movie = (names[1] as string ?? "").EndsWith("MovieActivity");
			if (!movie && !(names[1] as string ?? "").EndsWith("PurchaseActivity")) return;
			if (!calls.TryGetValue("putExtra", out object[] extra) || extra.Length < 2 || !(extra[1] is string json)) return;
			JsonElement root = JsonDocument.Parse(json).RootElement;
			string objectName = root.GetProperty("return_object_name").GetString();
			string methodName = root.GetProperty("return_method_name").GetString();
			string reply = movie ? "{\"result\":\"1\"}" : AndroidBilling.Paid ? "{\"result\":\"1\",\"ERROR_CODE\":0}" : "{\"result\":\"0\",\"ERROR_CODE\":1004}";
			Answer(movie ? Time.time + MovieSeconds : 0f, () => GameObject.Find(objectName)?.SendMessage(methodName, reply));
		}

		// The length of every movie the stand-in plays, in game seconds.
		const float MovieSeconds = 5f;

		static void Answer(float at, Action answer)
		{
			EngineLoop.nextFrame.Add(() => { if (Time.time >= at) answer(); else Answer(at, answer); });
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
