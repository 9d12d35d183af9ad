// Stand-in for the XLua plugin's Lua environment, handing on to the MoonSharp interpreter:
// DoString runs a chunk, and require finds modules through the loaders added with AddLoader,
// tried in the order added.
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        /// <summary>
        /// Answers the module's bytes, or null to let the next loader try; it may change filepath
        /// to the name the chunk is known by.
        /// </summary>
        public delegate byte[] CustomLoader(ref string filepath);

        readonly List<CustomLoader> loaders = new List<CustomLoader>();
        Script script;

        public LuaEnv()
        {
            script = new Script();
            script.Options.ScriptLoader = new LuaEnvLoader(loaders);
        }

        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        /// <summary>
        /// Runs chunk and answers what it returns.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            if (script == null)
            {
                throw new InvalidOperationException("LuaEnv has been disposed");
            }
            DynValue result = script.DoString(chunk, null, chunkName);
            DynValue[] values = result.Type == DataType.Tuple ? result.Tuple : new[] { result };
            object[] objects = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                objects[i] = values[i].ToObject();
            }
            return objects;
        }

        public void Dispose()
        {
            loaders.Clear();
            script = null;
        }
    }
}
