/*
 * Converts JSON text into nested Dictionary and List values and back, with System.Text.Json doing
 * the reading and writing. Deserialize parses into a JsonDocument and walks it with ToObject,
 * copying every value out before the document is disposed. Serialize walks the object graph with
 * Write, which picks the JSON form from each value's runtime type, into a UTF-8 buffer that
 * becomes the returned string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LANNEZO.Core
{
    /// <summary>
    /// JSON text to and from plain objects: objects are Dictionary&lt;string, object&gt;, arrays
    /// List&lt;object&gt;, numbers long or double, then string, bool and null. Parsing and writing are
    /// done by System.Text.Json.
    /// </summary>
    public static class MiniJson
    {
        private static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Returns null when the text is not JSON.
        /// </summary>
        public static object Deserialize(string json)
        {
            // Null text returns null, the same result as text that is not JSON.
            if (json == null)
            {
                return null;
            }
            try
            {
                // ToObject runs inside the using block because JsonElement values are only valid
                // while their document is alive.
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                // Malformed text makes JsonDocument.Parse throw JsonException, which becomes null
                // here. Other exception types still propagate.
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                // Disposing the writer flushes it, so the stream holds every written byte before
                // ToArray reads it.
                using (var writer = new Utf8JsonWriter(stream, WriterOptions))
                {
                    Write(writer, obj);
                }
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dic = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        // If a property name repeats, the later value overwrites the earlier one
                        // through the indexer.
                        dic[property.Name] = ToObject(property.Value);
                    }
                    return dic;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long longValue;
                    // Example: 42 comes back as a long, while 4.5 or 9223372036854775808, which
                    // does not fit in a long, comes back as a double.
                    if (element.TryGetInt64(out longValue))
                    {
                        return longValue;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                // JsonValueKind.Null ends here as null.
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string)
            {
                // The string check must come before IEnumerable, because string is enumerable; in
                // the other order a string would be written as an array of characters.
                writer.WriteStringValue((string)value);
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is IDictionary)
            {
                // IDictionary is also checked before IEnumerable for the same reason. Keys become
                // property names through ToString.
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (value is Enum || value is char)
            {
                // Enums and chars are written as strings, so an enum member such as Login is
                // written as "Login", not 1.
                writer.WriteStringValue(value.ToString());
            }
            else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.Decimal)
            {
                // TypeCodes SByte through Decimal cover every numeric type. They are written raw
                // using the invariant culture, so 1.5 stays 1.5 even under a comma-decimal locale.
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other type is written as the string its ToString returns.
                writer.WriteStringValue(value.ToString());
            }
        }
    }
}
