/*
 * Persists typed settings in Unity PlayerPrefs under keys built from enum members. Keys pass
 * through VFEncryptUtil.ConstantEncode and values through Encode, and a static in-memory cache of
 * decoded values sits in front of storage. The int, float, bool and JSON overloads convert to and
 * from strings, then go through the single private string Save or Load. Those in turn build the
 * storage key with GetKey. Save writes through to both PlayerPrefs and the cache, while Load fills
 * the cache on the first read of a key and answers from it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	public abstract class AbstractVFPrefs
	{
		/// <summary>
		/// Keyed by the plain key string from GetKey and holding decoded values; because it is
		/// static, every subclass shares it, and a null value stored here makes Load go back to
		/// PlayerPrefs.
		/// </summary>
		private static IDictionary<string, string> Cache = new Dictionary<string, string>();

		/// <summary>
		/// Returns a fresh array copied from the cache, so callers can enumerate it while Save or
		/// Load keep changing the dictionary.
		/// </summary>
		public static KeyValuePair<string, string>[] CacheArray
		{
			get
			{
				KeyValuePair<string, string>[] array = new KeyValuePair<string, string>[Cache.Count];
				Cache.CopyTo(array, 0);
				return array;
			}
		}

		protected AbstractVFPrefs() { }

		/// <summary>
		/// Central write path: a null key is ignored, and a null value deletes both the stored
		/// entry and the cache entry instead of writing anything.
		/// </summary>
		private static void Save(string key, string value)
		{
			if (key == null)
			{
				return;
			}
			string encodeKey = VFEncryptUtil.ConstantEncode(key);
			if (value == null)
			{
				PlayerPrefs.DeleteKey(encodeKey);
				Cache.Remove(key);
				return;
			}
			string encodeValue = VFEncryptUtil.Encode(value);
			PlayerPrefs.SetString(encodeKey, encodeValue);
			Cache[key] = value;
		}

		protected static void Save(System.Enum key, string value)
		{
			Save(GetKey(key), value);
		}

		protected static void Save(System.Enum key, int value)
		{
			Save(key, value.ToString());
		}

		protected static void Save(System.Enum key, float value)
		{
			Save(key, value.ToString());
		}

		protected static void Save(System.Enum key, bool value)
		{
			Save(key, value.ToString());
		}

		/// <summary>
		/// A null dictionary is routed to the string overload with null, which deletes the stored
		/// key.
		/// </summary>
		protected static void Save(System.Enum key, VFJsonDictionary dic)
		{
			if (dic == null)
			{
				Save(key, (string)null);
				return;
			}
			Save(key, dic.Json);
		}

		protected static void SaveWithSuffix(System.Enum key, string suffix, string value)
		{
			Save(GetKey(key, suffix), value);
		}

		protected static void SaveWithSuffix(System.Enum key, string suffix, int value)
		{
			SaveWithSuffix(key, suffix, value.ToString());
		}

		protected static void SaveWithSuffix(System.Enum key, string suffix, float value)
		{
			SaveWithSuffix(key, suffix, value.ToString());
		}

		protected static void SaveWithSuffix(System.Enum key, string suffix, bool value)
		{
			SaveWithSuffix(key, suffix, value.ToString());
		}

		/// <summary>
		/// The number becomes the suffix as text, so SaveWithNumber(k, 3, v) writes the same slot
		/// as SaveWithSuffix(k, "3", v) and is read back by LoadWithSuffix(k, "3", ...).
		/// </summary>
		protected static void SaveWithNumber(System.Enum key, int number, string value)
		{
			SaveWithSuffix(key, number.ToString(), value);
		}

		protected static void SaveWithNumber(System.Enum key, int number, int value)
		{
			SaveWithSuffix(key, number.ToString(), value.ToString());
		}

		protected static void SaveWithNumber(System.Enum key, int number, float value)
		{
			SaveWithSuffix(key, number.ToString(), value.ToString());
		}

		protected static void SaveWithNumber(System.Enum key, int number, bool value)
		{
			SaveWithSuffix(key, number.ToString(), value.ToString());
		}

		protected static void SaveWithNumber(System.Enum key, int number, VFJsonDictionary value)
		{
			SaveWithSuffix(key, number.ToString(), value.Json);
		}

		protected static void SaveWithNumber(System.Enum key, int number, VFJsonArray value)
		{
			SaveWithSuffix(key, number.ToString(), value.Json);
		}

		/// <summary>
		/// Reads through the cache: once a key holds a non-null cached value, later calls return it
		/// and ignore defValue. On a miss, a stored string that is empty or equal to defValue is
		/// cached as defValue itself, and anything else is decoded and cached.
		/// </summary>
		private static string Load(string key, string defValue)
		{
			if (!Cache.ContainsKey(key) || Cache[key] == null)
			{
				string encodeKey = VFEncryptUtil.ConstantEncode(key);
				string encodeValue = PlayerPrefs.GetString(encodeKey, defValue);
				if (encodeValue != null && encodeValue.Length > 0 && !encodeValue.Equals(defValue))
				{
					Cache[key] = VFEncryptUtil.Decode(encodeValue);
				}
				else
				{
					Cache[key] = defValue;
				}
			}
			return Cache[key];
		}

		protected static string Load(System.Enum key, string defValue)
		{
			return Load(GetKey(key), defValue);
		}

		protected static int Load(System.Enum key, int defValue)
		{
			string value = Load(key, defValue.ToString());
			int i = defValue;
			int.TryParse(value, out i);
			return i;
		}

		protected static float Load(System.Enum key, float defValue)
		{
			string value = Load(key, defValue.ToString());
			float f = defValue;
			float.TryParse(value, out f);
			return f;
		}

		protected static bool Load(System.Enum key, bool defValue)
		{
			string value = Load(key, defValue.ToString());
			bool b = defValue;
			bool.TryParse(value, out b);
			return b;
		}

		/// <summary>
		/// Passes a null default so an absent key comes back as null and defValue is returned; a
		/// stored string is wrapped in a new VFJsonDictionary on each call.
		/// </summary>
		protected static VFJsonDictionary Load(System.Enum key, VFJsonDictionary defValue)
		{
			string value = Load(key, (string)null);
			if (value == null)
			{
				return defValue;
			}
			return new VFJsonDictionary(value);
		}

		protected static string LoadWithSuffix(System.Enum key, string suffix, string defValue)
		{
			return Load(GetKey(key, suffix), defValue);
		}

		protected static int LoadWithSuffix(System.Enum key, string suffix, int defValue)
		{
			string value = LoadWithSuffix(key, suffix, defValue.ToString());
			int i = defValue;
			int.TryParse(value, out i);
			return i;
		}

		protected static float LoadWithSuffix(System.Enum key, string suffix, float defValue)
		{
			string value = LoadWithSuffix(key, suffix, defValue.ToString());
			float f = defValue;
			float.TryParse(value, out f);
			return f;
		}

		protected static bool LoadWithSuffix(System.Enum key, string suffix, bool defValue)
		{
			string value = LoadWithSuffix(key, suffix, defValue.ToString());
			bool b = defValue;
			bool.TryParse(value, out b);
			return b;
		}

		protected static string LoadWithNumber(System.Enum key, int number, string defValue)
		{
			string value = LoadWithSuffix(key, number.ToString(), defValue);
			return value;
		}

		protected static int LoadWithNumber(System.Enum key, int number, int defValue)
		{
			string value = LoadWithSuffix(key, number.ToString(), defValue.ToString());
			int i = defValue;
			int.TryParse(value, out i);
			return i;
		}

		protected static float LoadWithNumber(System.Enum key, int number, float defValue)
		{
			string value = LoadWithSuffix(key, number.ToString(), defValue.ToString());
			float f = defValue;
			float.TryParse(value, out f);
			return f;
		}

		protected static bool LoadWithNumber(System.Enum key, int number, bool defValue)
		{
			string value = LoadWithSuffix(key, number.ToString(), defValue.ToString());
			bool b = defValue;
			bool.TryParse(value, out b);
			return b;
		}

		protected static VFJsonDictionary LoadWithNumber(System.Enum key, int number, VFJsonDictionary defValue)
		{
			string value = LoadWithNumber(key, number, (string)null);
			if (value == null)
			{
				return defValue;
			}
			return new VFJsonDictionary(value);
		}

		protected static VFJsonArray LoadWithNumber(System.Enum key, int number, VFJsonArray defValue)
		{
			string value = LoadWithNumber(key, number, (string)null);
			if (value == null)
			{
				return defValue;
			}
			return new VFJsonArray(value);
		}

		private static string GetKey(System.Enum key)
		{
			return GetKey(key, (string)null);
		}

		private static string GetKey(System.Enum key, int number)
		{
			return GetKey(key, number.ToString());
		}

		/// <summary>
		/// Joins the enum's full type name, the member name and the optional suffix with
		/// VFStringUtil.ConcatUnderScore, then appends the configured environment suffix, so the
		/// same enum member maps to separate entries per environment.
		/// </summary>
		private static string GetKey(System.Enum key, string suffix)
		{
			string keyStr = key.ToString();
			keyStr = VFStringUtil.ConcatUnderScore(key.GetType().FullName, keyStr, suffix);
			return keyStr + VFSettingManager.Config.Environment.Suffix;
		}

		public static void DeleteAllPrefs()
		{
			// メモリキャッシュを削除
			Cache.Clear();

			// セーブデータ全体を削除
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// Clears the whole memory cache rather than one entry, so every key is reread from
		/// PlayerPrefs on its next Load; only the unsuffixed form of the key is deleted from
		/// storage.
		/// </summary>
		public static void DeleteKeyPrefs(System.Enum key)
		{
			// メモリキャッシュを削除
			Cache.Clear();

			// 対象キーのセーブデータを削除
			PlayerPrefs.DeleteKey(VFEncryptUtil.ConstantEncode(GetKey(key, (string)null)));
		}
	}
}
