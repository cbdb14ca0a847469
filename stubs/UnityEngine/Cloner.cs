// Stand-in for Unity's serialization-based Object.Instantiate (this project's engine stand-in;
// see README). The cloning rule: new GameObjects and components, then every instance field that
// is public or [SerializeField] (not static, readonly, [NonSerialized] or a delegate) is copied:
// Object references point at the clone when inside the cloned hierarchy, arrays and List<T> are
// copied element by element, [Serializable] classes and structs field by field, the rest as is.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies objects by reflection over the same kind of field set that Unity serializes, where
    /// Unity's Instantiate does this in native code through its serializer, and in a few cases the
    /// result differs from Unity's.
    /// </summary>
    internal static class Cloner
    {
        enum Kind { Skip, Plain, Reference, Array, List, Composite }

        static readonly ConcurrentDictionary<Type, Kind> kinds = new ConcurrentDictionary<Type, Kind>();
        static readonly ConcurrentDictionary<Type, FieldInfo[]> fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        // The clone is placed under parent (or at the scene root), then woken if active.
        internal static Object Instantiate(Object original, Transform parent, bool worldStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (src == null)
            {
                // An asset (ScriptableObject, Material...): a field-by-field copy.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), map, 0);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            GameObject clone = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                }
            }
            clone.m_Name = src.m_Name + "(Clone)";
            Transform t = clone.m_Transform, s = src.m_Transform;
            t.m_Parent = parent;
            (parent != null ? parent.m_Children : Engine.roots).Add(t);
            if (parent != null && worldStays)
            {
                t.position = s.position;
                t.rotation = s.rotation;
                t.localScale = Transform.Divide(s.lossyScale, parent.lossyScale);
            }
            if (clone.activeInHierarchy)
            {
                Engine.Activate(clone);
            }
            return map[original];
        }

        // New objects and components, not yet placed; their fields are copied afterwards.
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_Transform.GetType(), src.m_Name);
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            go.m_Active = src.m_Active;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                Transform ct = CloneTree(child.m_GameObject, map).m_Transform;
                ct.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(ct);
            }
            return go;
        }

        static Kind KindOf(Type t)
        {
            Kind k;
            if (kinds.TryGetValue(t, out k))
            {
                return k;
            }
            kinds[t] = Kind.Composite;   // guards self-referencing types meanwhile
            if (typeof(Object).IsAssignableFrom(t))
            {
                k = Kind.Reference;
            }
            else if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                k = Kind.Plain;
            }
            else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                // An array or list whose elements are themselves arrays or lists is copied here,
                // unlike Unity, whose serializer skips such nested collections.
                k = (t.IsArray && t.GetArrayRank() != 1) || KindOf(e) == Kind.Skip ? Kind.Skip : t.IsArray ? Kind.Array : Kind.List;
            }
            else if (t.IsValueType)
            {
                // A struct of plain values is copied whole.
                k = Array.TrueForAll(SerializedFields(t), f => KindOf(f.FieldType) == Kind.Plain) ? Kind.Plain : Kind.Composite;
            }
            else
            {
                bool serializable = t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
                k = serializable && (t.Namespace == null || !t.Namespace.StartsWith("System")) ? Kind.Composite : Kind.Skip;
            }
            return kinds[t] = k;
        }

        // The fields Unity would serialize, base classes' included.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            return fields.GetOrAdd(type, t =>
            {
                List<FieldInfo> list = new List<FieldInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type b = t; b != null && b != typeof(Object) && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                {
                    list.AddRange(Array.FindAll(b.GetFields(flags), f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && KindOf(f.FieldType) != Kind.Skip));
                }
                return list.ToArray();
            });
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone, unlike Unity, whose serializer gives a null
            // array, List or [Serializable] class field an empty instance.
            Kind kind = value == null ? Kind.Plain : KindOf(type);
            if (kind == Kind.Reference)
            {
                Object clone;
                return map.TryGetValue((Object)value, out clone) ? clone : value;
            }
            if (kind == Kind.Array || kind == Kind.List)
            {
                IList from = (IList)value;
                Type e = kind == Kind.Array ? type.GetElementType() : type.GetGenericArguments()[0];
                IList to = kind == Kind.Array ? Array.CreateInstance(e, from.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < from.Count; i++)
                {
                    object item = Copy(from[i], e, map, depth + 1);
                    if (kind == Kind.Array)
                    {
                        to[i] = item;
                    }
                    else
                    {
                        to.Add(item);
                    }
                }
                return to;
            }
            if (kind == Kind.Composite)
            {
                // Unity's depth limit stops self-nesting classes.
                object copy = depth > 10 ? null : Activator.CreateInstance(type, true);
                if (copy != null)
                {
                    CopyFields(value, copy, type, map, depth + 1);
                }
                return copy;
            }
            return value;
        }
    }
}
