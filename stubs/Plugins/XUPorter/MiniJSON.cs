// Stand-in for the MiniJSON class of the XUPorter plugin (namespace XUPorterJSON): JSON text to
// and from Hashtable / ArrayList, handing on to System.Text.Json.
using System.Collections;
using System.Text.Json;

namespace XUPorterJSON
{
    public class MiniJSON
    {
        /// <summary>
        /// Objects become Hashtable, arrays ArrayList, numbers double, and true/false bool;
        /// invalid text gives null.
        /// </summary>
        public static object jsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string jsonEncode(object json)
        {
            // Values other than strings, numbers, bools, dictionaries and lists are written here
            // by System.Text.Json from their public properties; the plugin's encoder fails on them
            // and answers null.
            return JsonSerializer.Serialize(ToSerializable(json));
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        table[property.Name] = ToObject(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        static object ToSerializable(object value)
        {
            if (value is string || value == null)
            {
                return value;
            }
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                System.Collections.Generic.Dictionary<string, object> result = new System.Collections.Generic.Dictionary<string, object>();
                foreach (DictionaryEntry entry in dict)
                {
                    result[entry.Key.ToString()] = ToSerializable(entry.Value);
                }
                return result;
            }
            IEnumerable items = value as IEnumerable;
            if (items != null)
            {
                System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();
                foreach (object item in items)
                {
                    result.Add(ToSerializable(item));
                }
                return result;
            }
            return value;
        }
    }
}
