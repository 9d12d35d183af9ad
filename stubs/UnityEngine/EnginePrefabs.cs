// Stand-in for the Unity engine: the shape of prefabs the project does not ship, where a blank
// placeholder cannot stand for them (children found by index or by component, not by path).
// prefabs.txt beside the program, one prefab a line: "Path child/path[=Namespace.Component,...] ...";
// a placeholder made for Path (or its file name) gets those children, in order, with those components
// (a space in a name is written %20).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Engine
    {
        static Dictionary<string, string[]> prefabShapes;

        // A line "-Path" says the project ships no asset at Path: Resources and AssetBundle answer null.
        static bool Absent(string path)
        {
            if (prefabShapes == null) Shape(null, null);
            return path != null && prefabShapes.ContainsKey("-" + path);
        }

        static void Shape(GameObject go, string path)
        {
            if (prefabShapes == null)
            {
                prefabShapes = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                string file = Path.Combine(AppContext.BaseDirectory, "prefabs.txt");
                if (File.Exists(file))
                    foreach (string raw in File.ReadAllLines(file))
                    {
                        string line = raw.Trim();
                        if (line.Length == 0 || line.StartsWith("#")) continue;
                        string[] parts = Array.ConvertAll(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries), Uri.UnescapeDataString);
                        string[] had;
                        if (prefabShapes.TryGetValue(parts[0], out had))
                        {
                            // several lines for one prefab add up
                            string[] both = new string[had.Length + parts.Length - 1];
                            had.CopyTo(both, 0);
                            Array.Copy(parts, 1, both, had.Length, parts.Length - 1);
                            parts = both;
                        }
                        prefabShapes[parts[0]] = parts;
                    }
            }
            string[] shape;
            if (go == null) return;
            // "Scene:path" first: a game's own prefab where several games' bundles hold one of that name
            // (FishGameUI...), made while that game's scene (its NameID) is the active one.
            if (!prefabShapes.TryGetValue(SceneManagement.SceneManager.GetActiveScene().name + ":" + path, out shape)
                && !prefabShapes.TryGetValue(path ?? "", out shape) && !prefabShapes.TryGetValue(Path.GetFileName(path ?? ""), out shape)) return;
            for (int i = 1; i < shape.Length; i++)
            {
                if (shape[i].IndexOf('@') >= 0) continue;
                string[] spec = shape[i].Split('=');
                Transform child = go.transform.Find(spec[0]);
                if (spec.Length < 2) continue;
                string[] typeNames = spec[1].Split(',');
                for (int n = 0; n < typeNames.Length; n++)
                    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type type = assembly.GetType(typeNames[n]);
                        if (type == null) continue;
                        // a type named again is one more component of it (e.g. two DOTweenAnimation)
                        if (Array.IndexOf(typeNames, typeNames[n]) < n) child.gameObject.AddComponent(type);
                        else child.gameObject.GetComponent(type);
                        break;
                    }
            }
            for (int i = 1; i < shape.Length; i++)
                if (shape[i].IndexOf('@') >= 0) SetShapeValue(go, shape[i]);
        }

        // "path@member=value": the serialized value a prefab's inspector holds on the object at path
        // (its first component with that member): a number, bool or enum name, "x,y,z" for a
        // Vector3, items separated by ';' for a List, "#N" for an array (or a List) of N blank assets, else paths (comma-separated for an array)
        // to the objects, transforms or components it references; "path@active=false" saves the object inactive;
        // "path@onClick=target:Method" keeps a listener with the event (the first component at target with Method);
        // "target:Method(true)" one with the argument the inspector sets (bool, number, string or a path).
        static void SetShapeValue(GameObject go, string token)
        {
            int at = token.IndexOf('@'), eq = token.IndexOf('=', at);
            GameObject target = go.transform.Find(token.Substring(0, at)).gameObject;
            string name = token.Substring(at + 1, eq - at - 1), value = token.Substring(eq + 1);
            if (name == "active")
            {
                target.SetActiveSilently(bool.Parse(value));
                return;
            }
            if (name == "placeholder")
            {
                // "path@placeholder=false": the object holds only the children and components written.
                target.placeholder = bool.Parse(value);
                return;
            }
            const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            // a script's member before the Transform's of that name (e.g. a field "parent")
            List<Component> order = new List<Component>(target.components);
            order.Remove(target.transform);
            order.Add(target.transform);
            foreach (Component c in order)
                for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                {
                    System.Reflection.FieldInfo f = t.GetField(name, all);
                    System.Reflection.PropertyInfo p = f == null ? t.GetProperty(name, all) : null;
                    if (f == null && p == null) continue;
                    if (value.IndexOf(':') >= 0 && typeof(Events.UnityEventBase).IsAssignableFrom(f != null ? f.FieldType : p.PropertyType))
                    {
                        // "path@event=target:Method": a listener the inspector keeps with the event.
                        string[] call = value.Split(':');
                        GameObject listener = go.transform.Find(call[0]).gameObject;
                        int open = call[1].IndexOf('(');
                        if (open >= 0)
                        {
                            // "target:Method(arg)": the one argument the inspector sets; the target may be the GameObject itself.
                            string method = call[1].Substring(0, open), arg = call[1].Substring(open + 1, call[1].Length - open - 2);
                            List<Object> targets = new List<Object>(listener.components) { listener };
                            foreach (Object l in targets)
                                foreach (System.Reflection.MethodInfo m in l.GetType().GetMethods())
                                    if (m.Name == method && m.GetParameters().Length == 1)
                                    {
                                        AddPersistentListener((Events.UnityEventBase)(f != null ? f.GetValue(c) : p.GetValue(c)), l, method, ShapeValue(go, m.GetParameters()[0].ParameterType, arg));
                                        return;
                                    }
                            return;
                        }
                        foreach (Component l in listener.components)
                            if (l.GetType().GetMethod(call[1]) != null)
                            {
                                AddPersistentListener((Events.UnityEventBase)(f != null ? f.GetValue(c) : p.GetValue(c)), l, call[1]);
                                break;
                            }
                        return;
                    }
                    if (f == null && !p.CanWrite) continue;
                    object v = ShapeValue(go, f != null ? f.FieldType : p.PropertyType, value);
                    if (f != null) f.SetValue(c, v);
                    else p.SetValue(c, v);
                    return;
                }
        }

        // The same value written in the start's scene table (paths under the scene's object go).
        public static object SceneValue(GameObject go, Type type, string value)
        {
            return ShapeValue(go, type, value);
        }

        static object ShapeValue(GameObject go, Type type, string value)
        {
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                string[] items = value.StartsWith("#") ? new string[int.Parse(value.Substring(1))] : value.Split(',');
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(items[i] == null ? MakeAsset(element.Name + i, element) : ShapeValue(go, element, items[i]), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A list's items are separated by ';' (a Vector3 is "x,y,z").
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
                if (value.StartsWith("#"))
                {
                    // "#N": N blank assets, as for an array
                    foreach (object item in (Array)ShapeValue(go, type.GetGenericArguments()[0].MakeArrayType(), value)) list.Add(item);
                    return list;
                }
                foreach (string item in value.Split(';'))
                    list.Add(ShapeValue(go, type.GetGenericArguments()[0], item));
                return list;
            }
            if (type == typeof(Vector3))
            {
                string[] xyz = value.Split(',');
                return new Vector3(float.Parse(xyz[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[2], System.Globalization.CultureInfo.InvariantCulture));
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type.IsPrimitive || type == typeof(string)) return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            GameObject target = go.transform.Find(value).gameObject;
            if (type == typeof(GameObject)) return target;
            return target.GetComponent(type);
        }
    }
}
