// Stand-in for Unity's serializer: which fields of a script are serialized, filling [Serializable]
// class fields, arrays and lists as Unity does, and copying serialized fields for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Serialization
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Type[] bases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>A script's own fields, with those of its base classes up to MonoBehaviour.</summary>
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && !bases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(All)) yield return f;
        }

        /// <summary>The fields Unity would serialize: public or [SerializeField], not [NonSerialized].</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return Fields(type).Where(f => !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)));
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        /// <summary>Gives null serialized fields of [Serializable] class, array and list types a value.</summary>
        public static void FillSerializable(object obj, int depth = 0)
        {
            if (depth > 7 || (obj is Component && IsEngineType(obj.GetType()))) return;
            foreach (var f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                var t = f.FieldType;
                if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    var v = Activator.CreateInstance(t, true);
                    f.SetValue(obj, v);
                    FillSerializable(v, depth + 1);
                }
            }
        }

        /// <summary>Copies a component's serialized state to its copy, pointing references inside the copied tree at the copies.</summary>
        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (IsEngineType(src.GetType())) { CopyEngineFields(src, dst, map); return; }
            if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
        }

        internal static void CopyEngineFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
            foreach (var f in Fields(src.GetType()))
            {
                var v = f.GetValue(src);
                if (v is Object o && map.TryGetValue(o, out var c)) v = c;
                f.SetValue(dst, v);
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 7) return v;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Copy(x, map, depth + 1));
                return nl;
            }
            if (IsSerializableClass(t))
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in SerializedFields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
                return n;
            }
            // A field value of any other type, such as a Dictionary, is given to the copy as the
            // same shared reference here; Unity does not serialize such types, so its Instantiate
            // leaves that field at its initializer value.
            return v;
        }
    }
}
