// Part of the Unity stand-in's engine: Instantiate. Copies an object tree with fresh components, copies their
// serialized fields and points references into the original tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

        internal static Object Copy(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // For an Object that is neither a GameObject nor a Component, such as a
                // ScriptableObject, this takes a shallow memberwise copy: lists, arrays and other
                // reference fields stay shared with the original, private unserialized fields are
                // copied too, and the name gets no "(Clone)" suffix. Unity instead builds the copy
                // from the serialized data and appends "(Clone)" to its name.
                Object clone = (Object)Clone(original);
                return clone;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (parent != null)
            {
                Vector3 worldPosition = source.transform.position;
                Quaternion worldRotation = source.transform.rotation;
                root.transform.Link(parent);
                if (worldPositionStays)
                {
                    root.transform.position = worldPosition;
                    root.transform.rotation = worldRotation;
                }
            }
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            LifeCycle.Refresh(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            Transform from = source.transform;
            Transform to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.Link(parent);
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component fresh = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour)
                {
                    ((Behaviour)fresh).m_enabled = ((Behaviour)c).m_enabled;
                }
                copy.Attach(fresh);
                map[c] = fresh;
            }
            foreach (Transform child in from.m_children)
            {
                CopyTree(child.gameObject, to, map);
            }
            return copy;
        }

        private static object Clone(object original)
        {
            MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            object clone = memberwise.Invoke(original, null);
            Object o = clone as Object;
            if (o != null)
            {
                o.m_instanceId = new Object().m_instanceId;
            }
            return clone;
        }

        // The engine's own classes keep bookkeeping, not data, so their fields are never copied.
        private static bool IsCore(Type type)
        {
            return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(object);
        }

        // Fields Unity would keep: everything in the stand-ins' own classes, the serialized ones in the game's scripts.
        private static bool IsCopied(FieldInfo field)
        {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
            {
                return false;
            }
            if (field.DeclaringType.Assembly == s_engineAssembly)
            {
                return true;
            }
            if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        // A [Serializable] class or struct of the game or the stand-ins (not a library collection): copied deeply.
        private static bool IsOwnSerializable(Type type)
        {
            if (!type.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            for (Type t = type; t != typeof(object) && t != typeof(ValueType) && t != null; t = t.BaseType)
            {
                if (t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System"))
                {
                    return false;
                }
            }
            return true;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            CopyFields(from, to, map, 0);
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    if (IsCopied(field))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map, depth));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy. Unity's serializer would give a null array,
            // List or serializable class field an empty or default instance instead.
            if (value == null)
            {
                return null;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 8)
            {
                return value;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (IsOwnSerializable(type))
            {
                object copy = Clone(value);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            // Values Unity does not serialize, such as a Dictionary or a class without
            // [Serializable], end up as the same instance in the original and the copy. In Unity
            // the copy keeps whatever its own constructor and field initializers set.
            return value;
        }
    }
}
