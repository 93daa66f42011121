// Stand-in for the Unity engine's serialization as Instantiate and the inspector use it: serialized
// fields (public or [SerializeField], not delegates) are copied to the copy, references inside the copied
// hierarchy point at the copies, and public strings, arrays and lists start empty rather than null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.SetActive(source.activeSelf);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            go.layer = source.layer;
            go.tag = source.tag;
            Transform t = go.transform, st = source.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = go;
                    if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                    go.components.Add(cc);
                    map[c] = cc;
                }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
            if (parent != null) go.SetActive(source.activeSelf);
            return go;
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    bool serialized = engine || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly)
                        yield return f;
                }
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) a.SetValue(CopyValue(array.GetValue(i), map), i);
                    return a;
                case IList list when value.GetType().IsGenericType:
                    IList l = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) l.Add(CopyValue(item, map));
                    return l;
            }
            Type type = value.GetType();
            // A field whose type is a class without [Serializable] is handed over here as the same
            // object the original holds, unlike Unity, which does not serialize such a field, so
            // there the clone keeps what its own initializer gave.
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
            // Only the public fields of a [Serializable] class or struct are copied here, while
            // Unity also copies its [SerializeField] private fields.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(copy, CopyValue(f.GetValue(value), map));
            return copy;
        }

        internal static void SetSerializedDefaults(object target)
        {
            // Defaults are set only on public fields of types in the global namespace, while Unity
            // also gives them to [SerializeField] private fields and to scripts in any namespace.
            for (Type t = target.GetType(); t != null && t.Namespace == null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (f.GetValue(target) == null || f.FieldType.IsValueType) f.SetValue(target, DefaultOf(f.FieldType, f.GetValue(target)));
        }

        private static object DefaultOf(Type type, object current)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object boxed = current;
                SetSerializedDefaults(boxed);
                return boxed;
            }
            return current;
        }
    }
}
