/*
 * Maps an enum value or field name to the text of its HNPropertiesDesc attribute. Reflection runs
 * once per type, and later lookups use the static cache.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Tools
{
    /// <summary>
    /// 属性说明与反射相关的工具
    /// </summary>
    public class HNPropertiesUtils
    {
        /// <summary>
        /// 每种类型，都有对其缓存
        /// </summary>
        private static Dictionary<Type, Dictionary<string, string>> cache = new Dictionary<Type, Dictionary<string, string>>();

        /// <summary>
        /// 根据属性返回说明
        /// </summary>
        public static string GetDescByProperties(object p)
        {
            Type type = p.GetType();
            if (!cache.ContainsKey(type))
            {
                Cache(type);
            }
            var dic = cache[type];
            // An enum value's ToString gives its member name, which matches the FieldInfo.Name
            // keys, so a member named Foo looks up "Foo"; a miss returns a message text instead of
            // throwing.
            var key = p.ToString();
            return dic.ContainsKey(key) ? dic[key] : string.Format("Can not found such desc for field `{0}` in type `{1}`",key,type.Name);
        }

        /// <summary>
        /// 缓存属性描述
        /// </summary>
        private static void Cache(Type type)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The entry is added before the scan, so a type with no described fields still gets an
            // empty dictionary and is not scanned again.
            cache.Add(type, dic);

            // GetFields returns only public fields, which includes enum members, and only the
            // first HNPropertiesDesc found on each field is used.
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo foo in fields)
            {
                var atts = foo.GetCustomAttributes(typeof(HNPropertiesDesc), true);
                if (atts.Length > 0)
                {
                    dic.Add(foo.Name, ((HNPropertiesDesc)atts[0]).Desc);
                }
            }
        }
    }
}
