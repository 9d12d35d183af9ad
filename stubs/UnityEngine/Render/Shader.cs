// Stand-in for the Unity engine: Shader. Every shader asked for is found (one object a name) and
// supported; nothing is compiled or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

        private Shader() { }

        private Shader(string name) { this.name = name; }

        public bool isSupported { get { return true; } }
        /// <summary>
        /// Fixed at 2000 for every shader in this stub; Unity takes it from the shader's own queue.
        /// </summary>
        public int renderQueue { get { return 2000; } }

        public static Shader Find(string name)
        {
            if (name == null)
                return null;
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader(name);
                s_Shaders[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_PropertyIds.TryGetValue(name, out id))
            {
                id = s_PropertyIds.Count + 1;
                s_PropertyIds[name] = id;
            }
            return id;
        }

        internal static string IDToProperty(int id)
        {
            foreach (KeyValuePair<string, int> pair in s_PropertyIds)
                if (pair.Value == id)
                    return pair.Key;
            return "#" + id;
        }
    }
}
