/*
 * Wraps a JSON array as a List<object> and adds index-based getters that coerce the stored element
 * into the requested type. Each getter returns a caller-supplied default when the index is beyond
 * Count, the element is null, or parsing fails. Nested objects and arrays come back as
 * VFJsonDictionary and VFJsonArray wrappers, and Json and ToString serialize the whole list
 * through MiniJson.
 */
using System.Collections.Generic;

namespace LANNEZO.Core
{
    public class VFJsonArray : List<object>
    {
        public VFJsonArray()
        {
        }

        /// <summary>
        /// The parsed result is cast with as. If the top-level JSON value is not a list, null
        /// reaches the base constructor, and List&lt;object&gt; throws ArgumentNullException for
        /// it.
        /// </summary>
        public VFJsonArray(string json) : base(MiniJson.Deserialize(json) as List<object>)
        {
        }

        public VFJsonArray(List<object> list) : base(list)
        {
        }

        public string Json
        {
            get { return MiniJson.Serialize(this); }
        }

        /// <summary>
        /// Nested dictionaries and lists are returned as JSON text rather than their type name, and
        /// any other element yields its ToString text.
        /// </summary>
        public string GetString(int idx, string defValue = "")
        {
            if (idx < Count && this[idx] != null)
            {
                if (this[idx] is Dictionary<string, object>)
                {
                    return MiniJson.Serialize((Dictionary<string, object>) this[idx]);
                }

                if (this[idx] is VFJsonDictionary)
                {
                    return ((VFJsonDictionary) this[idx]).Json;
                }

                if (this[idx] is List<object>)
                {
                    return MiniJson.Serialize((List<object>) this[idx]);
                }

                if (this[idx] is VFJsonArray)
                {
                    return ((VFJsonArray) this[idx]).Json;
                }

                return this[idx].ToString();
            }

            return defValue;
        }

        /// <summary>
        /// The element is parsed from its ToString text, so a stored string "42" and a stored
        /// number 42 both return 42. Text such as "4.5" fails int parsing and returns defValue.
        /// </summary>
        public int GetInt(int idx, int defValue = 0)
        {
            var value = 0;
            if (idx < Count && this[idx] != null && int.TryParse(this[idx].ToString(), out value))
            {
                return value;
            }

            return defValue;
        }

        public long GetLong(int idx, long defValue = 0)
        {
            var value = 0L;
            if (idx < Count && this[idx] != null && long.TryParse(this[idx].ToString(), out value))
            {
                return value;
            }

            return defValue;
        }

        public float GetFloat(int idx, float defValue = 0)
        {
            var value = 0f;
            if (idx < Count && this[idx] != null && float.TryParse(this[idx].ToString(), out value))
            {
                return value;
            }

            return defValue;
        }

        /// <summary>
        /// The default is passed to GetString as the text "True" or "False", so a missing element
        /// makes ToBool read the default's own text and return it unchanged.
        /// </summary>
        public bool GetBool(int idx, bool defValue = false)
        {
            return VFStringUtil.ToBool(GetString(idx, defValue.ToString()));
        }

        /// <summary>
        /// An element that is already a VFJsonDictionary is returned as the same instance, so edits
        /// to it show in this array. A plain dictionary is copied into a new wrapper, and any other
        /// value has its text parsed again as JSON.
        /// </summary>
        public VFJsonDictionary GetJsonDic(int idx)
        {
            if (idx < Count)
            {
                var value = this[idx];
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

        public VFJsonArray GetJsonArray(int idx)
        {
            if (idx < Count)
            {
                var value = this[idx];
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
