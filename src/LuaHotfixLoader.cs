/*
 * Lazy singleton that creates an XLua environment and requires the Lua modules listed in a
 * semicolon-separated LuaConfig.txt under hall/roombase. AwakeLuaByResources reads the config and
 * each module's .lua file from disk, relative to the working directory; AwakeLuaByBundle reads
 * both through ResourceCacheManager. For each module a loader is added that answers only that
 * module's name, and the module is then required, so modules load in the config's order.
 */
using UnityEngine;
using XLua;
using System.IO;

public class LuaHotfixLoader
{
    private static LuaHotfixLoader instance;

    private LuaEnv ev;
    public static string ConfigStr = "LuaConfig.txt";
    public static string luaStr = ".lua.txt";
    public static LuaHotfixLoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LuaHotfixLoader();
            }
            return instance;
        }
    }

    public void AwakeLuaByResources()
    {
        // Each call builds a new LuaEnv and assigns it here, replacing the previous reference.
        ev = new LuaEnv();
        string gameFolder = "hall/roombase";
        string configPath = gameFolder + "/LuaConfig.txt";
        string[] configs;
        if (File.Exists(configPath))
        {
            configs = File.ReadAllText(configPath).Split(';');      //从LuaConfig读取
        }
        else
        {
            // Without a config file the new environment is left with nothing loaded.
            return;
        }
        string newpath = configPath;
        // Split keeps empty entries; a trailing ";" yields an empty last entry, whose path
        // "hall/roombase/.lua" is simply checked and reported as failed.
        foreach (string path in configs)
        {
            newpath = gameFolder + "/" + path + ".lua";
            if (File.Exists(newpath))
            {
                // Every found file adds one more loader. Each loader returns this file's bytes
                // only for its own module name, and loaders are tried in the order added.
                string file = newpath;
                string module = path;
                ev.AddLoader((ref string newPath) =>
                {
                    if (newPath != module) return null;
                    byte[] ret = File.ReadAllBytes(file);
                    return ret;
                });

                // The module is required right after its own loader is added, so a module that
                // requires one listed later cannot be found by these loaders yet.
                ev.DoString("require '" + path + "'");
                Debug.Log("读取" + newpath + "成功");
            }
            else
            {
                Debug.Log(newpath);
                Debug.Log("读取" + newpath + "失败");
            }
        }
    }


    public void AwakeLuaByBundle()
    {
        ev = new LuaEnv();
        TextAsset configs = Tools.HNSingleton<ResourceCacheManager>.Instance.GetText(ConfigStr,"hall/roombase");
        if(configs == null)
        {
            Debug.Log("LuaConfig不存在");
            return;
        }
        // With "a;b;" the split gives a, b and an empty entry.
        string[] paths = configs.text.Split(';');

        // The last split entry is never visited: for "a;b;" the loop covers a and b and skips the
        // empty one.
        for (int i = 0; i < paths.Length - 1; i++)
        {
            if (string.IsNullOrEmpty(paths[i]))
            {
                // An empty entry before the last stops the whole load with return, so the entries
                // after it are not loaded.
                return;
            }
            string module = paths[i];
            ev.AddLoader((ref string newPath) =>
            {
                // The lambda captures this entry's module name, which is read when the loader runs.
                if (newPath != module) return null;
                // The module's text asset is looked up as its name plus ".lua.txt" in
                // hall/roombase, each time the loader runs.
                byte[] ret = Tools.HNSingleton<ResourceCacheManager>.Instance.GetText(module + luaStr, "hall/roombase").bytes;
                return ret;
            });

            ev.DoString("require '" + paths[i] + "'");
            Debug.Log("读取" + paths[i] + "成功");
        }
    }

    private string InitWriteRoot()
    {
        return string.Empty;
    }
}
