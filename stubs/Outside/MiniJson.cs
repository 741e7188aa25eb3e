// Stand-in for the third-party MiniJSON (ANMiniJSON.Json), which can't be had here: it hands on to System.Text.Json.
// Serialize: IDictionary (Hashtable) -> object, IList/array -> array, numbers, strings, bools, null.
// Deserialize: Dictionary<string,object>, List<object>, long or double, string, bool, null — as MiniJSON gives them.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace ANMiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
                Write(writer, obj);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter writer, object obj)
        {
            switch (obj) {
                case null: writer.WriteNullValue(); break;
                case string s: writer.WriteStringValue(s); break;
                case bool b: writer.WriteBooleanValue(b); break;
                case char c: writer.WriteStringValue(c.ToString()); break;
                case float f: writer.WriteNumberValue(f); break;
                case double d: writer.WriteNumberValue(d); break;
                case decimal m: writer.WriteNumberValue(m); break;
                case sbyte or byte or short or ushort or int or uint or long:
                    writer.WriteNumberValue(System.Convert.ToInt64(obj)); break;
                case ulong u: writer.WriteNumberValue(u); break;
                case IDictionary dict:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dict) {
                        writer.WritePropertyName(entry.Key.ToString());
                        Write(writer, entry.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (object item in list) {
                        Write(writer, item);
                    }
                    writer.WriteEndArray();
                    break;
                default: writer.WriteStringValue(obj.ToString()); break;
            }
        }

        public static object Deserialize(string json)
        {
            if (json == null) {
                return null;
            }
            // Malformed or empty text makes JsonDocument.Parse throw a JsonException, where
            // MiniJSON's Deserialize gives null.
            using (JsonDocument doc = JsonDocument.Parse(json)) {
                return Read(doc.RootElement);
            }
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind) {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) {
                        dict[p.Name] = Read(p.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) {
                        list.Add(Read(item));
                    }
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) {
                        return l;
                    }
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
