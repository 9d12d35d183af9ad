// Stand-in for the Unity engine: Engine.MakeAsset, the blank placeholders Resources and AssetBundle answer.
// A GameObject placeholder is not live (a "prefab"); Instantiate gives a live copy. A TextAsset reads
// its bytes from DataFolder/Resources/<path>[.txt|.bytes|.xml|.json|.cfg|.lua] where such a file exists.
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly string[] textExtensions = { "", ".txt", ".bytes", ".xml", ".json", ".cfg", ".lua" };

        internal static string FindTextFile(string path)
        {
            string folder = Path.Combine(DataFolder, "Resources");
            foreach (string name in new[] { path, Path.GetFileName(path) })
                foreach (string ext in textExtensions)
                {
                    string file = Path.Combine(folder, name + ext);
                    if (File.Exists(file)) return file;
                }
            return null;
        }

        // A live blank placeholder root object (the start puts a scene's objects in with it).
        public static GameObject Placeholder(string name)
        {
            GameObject go = new GameObject(name, true, true);
            go.placeholder = true;
            return go;
        }

        // A blank placeholder of the asked type (null for abstract types, interfaces and non-assets).
        internal static Object MakeAsset(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path ?? "");
            if (Absent(path)) return null;
            if (type == null || type == typeof(Object))
                type = FindTextFile(path) != null ? typeof(TextAsset) : typeof(GameObject);
            if (type == typeof(TextAsset))
            {
                string file = FindTextFile(path);
                if (file == null) return null;
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, false, true);
                go.placeholder = true;
                Shape(go, path);
                if (type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) return null;
            Object asset = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
                ? (Object)Activator.CreateInstance(type, true)
                : (Object)RuntimeHelpers.GetUninitializedObject(type);
            asset.name = name;
            return asset;
        }
    }
}
