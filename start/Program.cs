// The start: does the engine's part and no more. It makes the boot scene's objects, runs frames,
// puts in what each loaded scene holds (scenes.txt: scene name to its entry component) and takes the
// user's hands as typed commands on standard input:
//   click PATH | type PATH TEXT | key NAME | wait SECONDS | tree [PATH] | quit
// Usage: Start [SCENE] [--set Type.field=value ...]   (SCENE: the scene to boot, default Transitional;
// --set changes one of settings.txt's settings). Each command's output ends with a line "[start] done".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>();
    static readonly Dictionary<string, List<string[]>> contents = new Dictionary<string, List<string[]>>();

    public static int Main(string[] args)
    {
        LoadSceneTable(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
        ApplySettings(Path.Combine(AppContext.BaseDirectory, "settings.txt"));
        var boot = "Transitional";
        for (var i = 0; i < args.Length; i++)
        {
            if (args[i] == "--set" && i + 1 < args.Length) { var kv = args[++i].Split('=', 2); Set(kv[0], kv[1]); }
            else boot = args[i];
        }
        SceneManager.sceneLoaded += (scene, mode) => FillScene(scene.name);
        FillScene(boot);

        var input = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        while (!Engine.QuitRequested)
        {
            if (input.TryTake(out var line))
            {
                if (!Run(line)) break;
                Console.WriteLine("[start] done");
                continue;
            }
            if (input.IsCompleted) break;
            Tick();
        }
        return 0;
    }

    /// <summary>Reads the one-line-a-scene table: scene, object, entry component, children; and lines
    /// "scene/path token..." for what an object under the scene's object holds (see PutIn).</summary>
    public static void LoadSceneTable(string file)
    {
        foreach (var raw in File.ReadAllLines(file))
        {
            var line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var slash = parts[0].IndexOf('/');
            if (slash < 0) { scenes[parts[0]] = parts.Skip(1).ToArray(); continue; }
            var scene = parts[0].Substring(0, slash);
            if (!contents.ContainsKey(scene)) contents[scene] = new List<string[]>();
            contents[scene].Add(new[] { parts[0].Substring(slash + 1) }.Concat(parts.Skip(1)).ToArray());
        }
    }

    /// <summary>Puts in the client's settings (settings.txt): "Type.field value" a line.</summary>
    public static void ApplySettings(string file)
    {
        foreach (var raw in File.ReadAllLines(file))
        {
            var line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            var parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            Set(parts[0], parts[1].Trim());
        }
    }

    /// <summary>Sets one setting, e.g. Set("ClientPlat.PlatFormConfig.HttpServerAddress", url).</summary>
    public static void Set(string name, string value)
    {
        var dot = name.LastIndexOf('.');
        var games = System.Reflection.Assembly.Load("Games");
        var type = games.GetType(name.Substring(0, dot), true);
        var field = type.GetField(name.Substring(dot + 1));
        object target = null;
        if (!field.IsStatic)
        {
            var singleton = games.GetType("Tools.HNSingleton`1").MakeGenericType(type);
            target = singleton.GetProperty("Instance").GetValue(null);
        }
        field.SetValue(target, Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>Puts in what the scene holds: one object with its entry component and its children
    /// (an object "Top/Path": the entry on the object at Path under the top object Top, from which the
    /// content lines' paths start).</summary>
    public static GameObject FillScene(string scene)
    {
        if (!scenes.TryGetValue(scene, out var entry) || entry.Length < 2 || entry[0] == "-") return null;
        var type = System.Reflection.Assembly.Load("Games").GetType(entry[1], true);
        var slash = entry[0].IndexOf('/');
        var root = Engine.Placeholder(slash < 0 ? entry[0] : entry[0].Substring(0, slash));
        root.SetActive(false); // as a scene loads: every object and component is in before the first Awake
        foreach (var child in entry.Skip(2)) Engine.Placeholder(child).transform.SetParent(root.transform, false);
        (slash < 0 ? root : Find(root, entry[0].Substring(slash + 1))).AddComponent(type);
        if (contents.TryGetValue(scene, out var lines)) foreach (var line in lines) PutIn(root, line);
        root.SetActive(true);
        return root;
    }

    /// <summary>What one object under the scene's object holds (the scene file's part the table keeps):
    /// path, then "inactive", components (full type names), member=path (a field or property set to the
    /// object at path under the scene's object, or to its component of the member's type) and
    /// member=path:Method (a listener set in the inspector, kept with the event); other members take
    /// prefabs.txt's values (Engine.SceneValue): "#N" or "path1,path2" for an array, a number, bool or "x,y,z".</summary>
    static void PutIn(GameObject root, string[] line)
    {
        var go = Find(root, line[0]);
        foreach (var token in line.Skip(1))
        {
            var eq = token.IndexOf('=');
            if (token == "inactive") go.SetActive(false);
            // a type named again in the line is one more component of it (e.g. two DOTweenAnimation)
            else if (eq < 0) { var type = FindType(token); if (go.GetComponent(type) == null || line.Skip(1).TakeWhile(t => !ReferenceEquals(t, token)).Contains(token)) go.AddComponent(type); }
            else
            {
                var name = token.Substring(0, eq);
                var value = token.Substring(eq + 1).Split(':');
                foreach (var c in go.GetComponents<Component>())
                {
                    var member = Member(c.GetType(), name);
                    if (member == null) continue;
                    var memberType = member is System.Reflection.FieldInfo f ? f.FieldType : ((System.Reflection.PropertyInfo)member).PropertyType;
                    // an array or List ("#N" blank assets, or paths "a,b"), a number, bool or "x,y,z": as prefabs.txt
                    if (value.Length == 1 && memberType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(memberType)) { SetMember(member, c, Engine.SceneValue(root, memberType, value[0])); break; }
                    var target = Find(root, value[0]);
                    if (value.Length > 1)
                    {
                        var listener = target.GetComponents<Component>().First(t => t.GetType().GetMethod(value[1]) != null);
                        Engine.AddPersistentListener((UnityEngine.Events.UnityEventBase)Get(member, c), listener, value[1]);
                    }
                    else if (memberType == typeof(GameObject)) SetMember(member, c, target);
                    else if (memberType == typeof(Transform) || memberType == typeof(RectTransform)) SetMember(member, c, target.transform);
                    else SetMember(member, c, target.GetComponent(memberType));
                    break;
                }
            }
        }
    }

    static GameObject Find(GameObject root, string path)
    {
        return path.Length == 0 || path == "." ? root : root.transform.Find(path).gameObject;
    }

    static Type FindType(string name)
    {
        return System.Reflection.Assembly.Load("Games").GetType(name) ?? typeof(GameObject).Assembly.GetType(name, true);
    }

    static System.Reflection.MemberInfo Member(Type type, string name)
    {
        const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
        for (var t = type; t != null; t = t.BaseType)
        {
            var member = (System.Reflection.MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
            if (member != null) return member;
        }
        return null;
    }

    static object Get(System.Reflection.MemberInfo member, object target)
    {
        return member is System.Reflection.FieldInfo f ? f.GetValue(target) : ((System.Reflection.PropertyInfo)member).GetValue(target);
    }

    static void SetMember(System.Reflection.MemberInfo member, object target, object value)
    {
        if (member is System.Reflection.FieldInfo f) f.SetValue(target, value);
        else ((System.Reflection.PropertyInfo)member).SetValue(target, value);
    }

    /// <summary>One frame, paced to stand-in time so the network keeps up.</summary>
    public static void Tick()
    {
        Engine.Frame();
        Thread.Sleep((int)(Engine.Step * 1000));
    }

    /// <summary>Runs one typed command; false ends the program.</summary>
    public static bool Run(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        var arg = parts.Length > 1 ? parts[1] : null;
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                for (var t = 0f; t < float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture); t += Engine.Step) Tick();
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "click":
            case "type":
                var go = Engine.FindExisting(arg);
                if (go == null) { Console.WriteLine("no object " + arg); break; }
                if (parts[0] == "click") Engine.Click(go);
                else Engine.Type(go, parts.Length > 2 ? parts[2] : "");
                break;
            case "tree":
                var from = arg == null ? Engine.Roots : new[] { Engine.FindExisting(arg) }.Where(g => g != null);
                foreach (var g in from) PrintTree(g.transform, "");
                break;
            default:
                Console.WriteLine("commands: click PATH | type PATH TEXT | key NAME | wait SECONDS | tree [PATH] | quit");
                break;
        }
        return true;
    }

    static void PrintTree(Transform t, string indent)
    {
        var text = Engine.ShownText(t.gameObject);
        Console.WriteLine(indent + t.name + (t.gameObject.activeInHierarchy ? "" : " (inactive)") + (text != null ? " \"" + text + "\"" : ""));
        for (var i = 0; i < t.childCount; i++) PrintTree(t.GetChild(i), indent + "  ");
    }
}
