// Stand-in for the Unity engine: JsonUtility. ToJson writes the fields Unity serializes (public or
// [SerializeField], not [NonSerialized]), through System.Text.Json.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return ObjectNode(obj, 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        static JsonObject ObjectNode(object obj, int depth)
        {
            JsonObject node = new JsonObject();
            for (Type t = obj.GetType(); t != null && t != typeof(object) && !(typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(JsonUtility).Assembly); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    node[f.Name] = ValueNode(f.GetValue(obj), depth + 1);
                }
            }
            return node;
        }

        static JsonNode ValueNode(object value, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            Type type = value.GetType();
            if (value is string || type.IsPrimitive || value is decimal) return JsonValue.Create(JsonSerializer.SerializeToElement(value, type));
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (value is IList list)
            {
                JsonArray array = new JsonArray();
                foreach (object item in list) array.Add(ValueNode(item, depth + 1));
                return array;
            }
            // Any other object is written field by field, whatever its class. Unity writes a
            // nested custom class only if that class is marked [Serializable]; this stub has no
            // such check.
            return depth > 10 ? new JsonObject() : ObjectNode(value, depth);
        }
    }
}
