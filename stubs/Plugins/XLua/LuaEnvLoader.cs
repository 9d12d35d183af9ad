// Stand-in for the XLua plugin: lets MoonSharp's require find modules through LuaEnv's custom
// loaders.
using System.Collections.Generic;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    internal class LuaEnvLoader : IScriptLoader
    {
        readonly List<LuaEnv.CustomLoader> loaders;
        readonly Dictionary<string, byte[]> found = new Dictionary<string, byte[]>();

        internal LuaEnvLoader(List<LuaEnv.CustomLoader> loaders)
        {
            this.loaders = loaders;
        }

        public string ResolveModuleName(string modname, Table globalContext)
        {
            foreach (LuaEnv.CustomLoader loader in loaders.ToArray())
            {
                string name = modname;
                byte[] bytes = loader(ref name);
                if (bytes != null)
                {
                    found[name] = bytes;
                    return name;
                }
            }
            // When no custom loader answers, require fails here; XLua would still search its
            // built-in places, such as Resources.
            return null;
        }

        public string ResolveFileName(string filename, Table globalContext)
        {
            return filename;
        }

        public object LoadFile(string file, Table globalContext)
        {
            byte[] bytes;
            if (!found.TryGetValue(file, out bytes))
            {
                throw new ScriptRuntimeException("module '" + file + "' not found");
            }
            string text = Encoding.UTF8.GetString(bytes);
            return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }
    }
}
