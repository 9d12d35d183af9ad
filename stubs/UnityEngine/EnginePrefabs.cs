// Stand-in for the Unity engine: the shape of prefabs the project does not ship, where a blank
// placeholder cannot stand for them (children found by index or by component, not by path).
// prefabs.txt beside the program, one prefab a line: "Path child/path[=Namespace.Component,...] ...";
// a placeholder made for Path (or its file name) gets those children, in order, with those components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Engine
    {
        static Dictionary<string, string[]> prefabShapes;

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
                        string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        prefabShapes[parts[0]] = parts;
                    }
            }
            string[] shape;
            if (!prefabShapes.TryGetValue(path ?? "", out shape) && !prefabShapes.TryGetValue(Path.GetFileName(path ?? ""), out shape)) return;
            for (int i = 1; i < shape.Length; i++)
            {
                string[] spec = shape[i].Split('=');
                Transform child = go.transform.Find(spec[0]);
                if (spec.Length < 2) continue;
                foreach (string typeName in spec[1].Split(','))
                    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type type = assembly.GetType(typeName);
                        if (type == null) continue;
                        child.gameObject.GetComponent(type);
                        break;
                    }
            }
        }
    }
}
