// Stand-in for the Unity engine (UnityEngine): the serializer's part. A new component or asset gets
// its serialized fields filled as a scene load would (empty lists, arrays and strings, new
// [Serializable] objects); Instantiate copies a whole hierarchy with its components' serialized
// fields, references inside the copy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();
        static readonly Assembly engine = typeof(Object).Assembly;

        // The fields a copy carries: the serialized ones of game scripts; all but [NonSerialized] ones
        // of the engine's own (native) components.
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (cache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsLiteral || f.IsDefined(typeof(CompilerGeneratedAttribute)) && t.Assembly != engine) continue;
                    if (t == typeof(Transform)) continue;
                    if (t.Assembly == engine ? !f.IsInitOnly : (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType))
                        list.Add(f);
                }
            cache[type] = list;
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Collections nested in collections, such as int[][] or a List of Lists, count as
            // serializable here, unlike Unity, which does not serialize such fields.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && (!t.IsGenericType || t.Assembly == engine);
        }

        internal static void InitSerialized(object target) => Init(target, 0);

        static void Init(object target, int depth)
        {
            if (target.GetType().Assembly == engine && target is Object) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.FieldType.IsValueType) continue;
                object v = Empty(f.FieldType, depth);
                if (v != null) f.SetValue(target, v);
            }
        }

        static object Empty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t) || depth >= 7 || t.GetConstructor(Type.EmptyTypes) == null) return null;
            object v = Activator.CreateInstance(t);
            if (!(v is IList)) Init(v, depth + 1);
            return v;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, (Vector3, Quaternion)? place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                var soMap = new Dictionary<Object, Object> { [so] = copy };
                CopyFields(so, copy, soMap);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            Engine.BeginDefer();
            GameObject clone = null;
            try
            {
                clone = CopyTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, false);
                if (place.HasValue)
                {
                    t.position = place.Value.Item1;
                    t.rotation = place.Value.Item2;
                }
                else if (parent == null || worldSpace)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
            }
            catch
            {
                Engine.EndDefer(null);
                throw;
            }
            Engine.EndDefer(clone);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            go.layer = source.layer;
            go.tag = source.tag;
            if (!source.activeSelf) go.SetActive(false);
            Transform st = source.transform;
            if (st.GetType() != typeof(Transform)) go.AddComponent(st.GetType());
            Transform tt = go.transform;
            map[st] = tt;
            tt.localPosition = st.localPosition; tt.localRotation = st.localRotation; tt.localScale = st.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            }
            foreach (Component copy in go.components) if (!(copy is Transform)) Engine.Added(copy);
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map).transform.SetParent(tt, false);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return v;
                case Delegate _: return v;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType && t.Assembly == engine) return v;
            if (depth > 10) return null;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            if (!t.IsValueType && !Serializable(t)) return t.Assembly == engine ? v : null;
            object clone = t.IsValueType ? v : t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            // Inside a nested object, every field except [NonSerialized] ones is copied here,
            // including private fields without [SerializeField] and delegates, whereas Unity
            // copies only the fields it would serialize.
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields))
                    if (!f.IsNotSerialized) f.SetValue(clone, Copy(f.GetValue(v), map, depth + 1));
            return clone;
        }
    }
}
