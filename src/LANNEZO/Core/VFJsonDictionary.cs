/*
 * Wraps a JSON object as a Dictionary<string, object> and provides typed getters keyed by string
 * or by enum. Each getter returns a default when the key is absent, its value is null, or its text
 * cannot be parsed. Every enum overload converts the key with ToString, so an enum member is
 * looked up by its name, and then calls the string overload. Nested values come back as
 * VFJsonDictionary or VFJsonArray wrappers, and Json and ToString serialize the whole map through
 * MiniJson.
 */
using System;
using System.Collections.Generic;

namespace LANNEZO.Core
{
    public class VFJsonDictionary : Dictionary<string, object>
    {
        public VFJsonDictionary()
        {
        }

        /// <summary>
        /// The as cast turns a top-level JSON value that is not an object into null, and the
        /// Dictionary constructor throws ArgumentNullException for it.
        /// </summary>
        public VFJsonDictionary(string json)
            : base(MiniJson.Deserialize(json) as Dictionary<string, object>)
        {
        }

        public VFJsonDictionary(Dictionary<string, object> dic) : base(dic)
        {
        }

        public string Json
        {
            get { return MiniJson.Serialize(this); }
        }

        /// <summary>
        /// Each read builds a new sorted copy of the keys, so changing the returned array never
        /// affects the dictionary. The sort uses the default string comparer, which is
        /// culture-sensitive rather than ordinal.
        /// </summary>
        public string[] SortedKeys
        {
            get
            {
                string[] keys = new string[this.Count];
                this.Keys.CopyTo(keys, 0);
                Array.Sort(keys);
                return keys;
            }
        }

        /// <summary>
        /// Reading a missing enum key throws KeyNotFoundException, as the string indexer does.
        /// Setting one adds the entry or replaces it.
        /// </summary>
        public object this[Enum key]
        {
            get { return this[key.ToString()]; }
            set { this[key.ToString()] = value; }
        }

        public bool ContainsKey(Enum key)
        {
            return this.ContainsKey(key.ToString());
        }

        /// <summary>
        /// Throws ArgumentException when the enum's name is already a key, as Dictionary.Add does.
        /// </summary>
        public void Add(Enum key, object value)
        {
            this.Add(key.ToString(), value);
        }

        public string GetString(Enum key, string defValue = "")
        {
            return this.GetString(key.ToString(), defValue);
        }

        public string GetString(string key, string defValue = "")
        {
            object value;
            if (TryGetValue(key, out value) && value != null)
            {
                if (value is Dictionary<string, object>)
                {
                    return MiniJson.Serialize((Dictionary<string, object>) value);
                }

                if (value is VFJsonDictionary)
                {
                    return ((VFJsonDictionary) value).Json;
                }

                if (value is List<object>)
                {
                    return MiniJson.Serialize((List<object>) value);
                }

                if (value is VFJsonArray)
                {
                    return ((VFJsonArray) value).Json;
                }

                return value.ToString();
            }

            return defValue;
        }

        public int GetInt(Enum key, int defValue = 0)
        {
            return this.GetInt(key.ToString(), defValue);
        }

        public int GetInt(string key, int defValue = 0)
        {
            object value;
            var parsed = 0;
            // The value's ToString text is parsed, so "7" and 7 both give 7. A key holding "7.5"
            // or "abc" returns defValue rather than a truncated number.
            if (TryGetValue(key, out value) && value != null && int.TryParse(value.ToString(), out parsed))
            {
                return parsed;
            }

            return defValue;
        }

        public long GetLong(Enum key, long defValue = 0)
        {
            return this.GetLong(key.ToString(), defValue);
        }

        public long GetLong(string key, long defValue = 0)
        {
            object value;
            var parsed = 0L;
            if (TryGetValue(key, out value) && value != null && long.TryParse(value.ToString(), out parsed))
            {
                return parsed;
            }

            return defValue;
        }

        public float GetFloat(Enum key, float defValue = 0f)
        {
            return this.GetFloat(key.ToString(), defValue);
        }

        public float GetFloat(string key, float defValue = 0f)
        {
            object value;
            var parsed = 0f;
            // float.TryParse uses the current culture here, so the decimal separator it accepts
            // depends on the device's settings.
            if (TryGetValue(key, out value) && value != null && float.TryParse(value.ToString(), out parsed))
            {
                return parsed;
            }

            return defValue;
        }

        public bool GetBool(Enum key, bool defValue = false)
        {
            return GetBool(key.ToString(), defValue);
        }

        /// <summary>
        /// ToBool returns false only for null, empty, "0" or exactly "False". The default is passed
        /// as its own ToString text, so a missing key reproduces it. Any other stored text, even
        /// lowercase "false", reads as true.
        /// </summary>
        public bool GetBool(string key, bool defValue = false)
        {
            return VFStringUtil.ToBool(GetString(key, defValue.ToString()));
        }

        public VFJsonDictionary GetJsonDic(Enum key)
        {
            return this.GetJsonDic(key.ToString());
        }

        /// <summary>
        /// Unlike the scalar getters, this returns null, never a default, for both an absent key
        /// and a null value. A stored VFJsonDictionary comes back as the same instance and a plain
        /// dictionary as a copied wrapper. Anything else is parsed again from its text.
        /// </summary>
        public VFJsonDictionary GetJsonDic(string key)
        {
            object value;
            if (TryGetValue(key, out value))
            {
                if (value == null)
                {
                    return null;
                }

                if (value is VFJsonDictionary)
                {
                    return (VFJsonDictionary) value;
                }

                if (value is Dictionary<string, object>)
                {
                    return new VFJsonDictionary((Dictionary<string, object>) value);
                }

                return new VFJsonDictionary(value.ToString());
            }

            return null;
        }

        public VFJsonArray GetJsonArray(Enum key)
        {
            return this.GetJsonArray(key.ToString());
        }

        public VFJsonArray GetJsonArray(string key)
        {
            object value;
            if (TryGetValue(key, out value))
            {
                if (value == null)
                {
                    return null;
                }

                if (value is VFJsonArray)
                {
                    return (VFJsonArray) value;
                }

                if (value is List<object>)
                {
                    return new VFJsonArray((List<object>) value);
                }

                return new VFJsonArray(value.ToString());
            }

            return null;
        }

        public override string ToString()
        {
            return Json;
        }
    }
}
