// Stand-in for the Unity engine: Engine.Instantiate, the deep copy behind Object.Instantiate.
// Copies the hierarchy and the fields Unity would serialize (public or [SerializeField]; in this
// assembly every field not [NonSerialized]), remapping references inside the copied hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component) source = ((Component)original).gameObject;
            if (ReferenceEquals(source, null)) return original.CloneObject();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            clone.name = source.name + "(Clone)";

            Transform t = clone.transform;
            if (position.HasValue)
            {
                if (parent != null) t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null)
            {
                if (worldSpace)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                    t.localScale = source.transform.lossyScale;
                }
                t.SetParent(parent, worldSpace);
            }
            if (parent == null || parent.gameObject.live) MakeLive(clone);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, GameObject parentClone, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, false, source.transform is RectTransform);
            g.placeholder = source.placeholder;
            g.SetActiveSilently(source.activeSelf);
            g.tag = source.tag;
            g.layer = source.layer;
            g.hideFlags = source.hideFlags;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            if (parentClone != null)
            {
                g.transform.parentTransform = parentClone.transform;
                parentClone.transform.children.Add(g.transform);
            }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed) CloneHierarchy(child.gameObject, g, map);
            return g;
        }

        static void MakeLive(GameObject go)
        {
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
            {
                g.live = true;
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            if (go.transform.parentTransform == null) roots.Add(go);
            Refresh(go);
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == typeof(Engine).Assembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    object value;
                    if (CopyValue(f.GetValue(source), map, depth, out value)) f.SetValue(target, value ?? EmptyList(f.FieldType));
                }
            }
        }

        // Unity's serializer leaves no serialized list or array null: a copy gets an empty one.
        static object EmptyList(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            return null;
        }

        // Gives the copy of a field value; false where Unity would not copy it (the target keeps its own).
        static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) copy = mapped;
                return true;
            }
            if (depth > 8) return false;
            Type type = value.GetType();
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (CopyValue(array.GetValue(i), map, depth + 1, out object item)) result.SetValue(item, i);
                copy = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)value)
                    if (CopyValue(e, map, depth + 1, out object item)) list.Add(item);
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !(type.Namespace ?? "").StartsWith("System", StringComparison.Ordinal))
            {
                object result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, result, map, depth + 1);
                copy = result;
                return true;
            }
            return false;
        }
    }
}
