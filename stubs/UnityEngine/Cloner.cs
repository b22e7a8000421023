// Stand-in for UnityEngine (the game engine), not the engine itself: what Instantiate does (copy a hierarchy, its components and their fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object with its whole hierarchy. Fields are copied as the engine serializes them: for the
    /// game's scripts the public and [SerializeField] fields of serializable types; for stand-in types every
    /// field. [NonSerialized] fields are never copied. References to objects inside the copied hierarchy
    /// point at the copies (also inside arrays, List&lt;&gt;s and [Serializable] classes and structs, which are
    /// copied, not shared); references to anything else stay as they are.
    /// </summary>
    internal static class Cloner
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Assembly standIns = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source == null)
            {
                Object asset = (Object)CreateInstance(original.GetType());
                CopyFields(original, asset, map);
                asset.name = original.name + "(Clone)";
                return asset;
            }

            SceneData scene = parent != null ? parent.go.sceneData : Engine.CreationScene();
            GameObject root = CloneTree(source, scene, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            Transform rootTransform = root.transformRef;
            if (parent != null)
            {
                // With a parent, the copy keeps the source's local position and rotation, and
                // placed, position and rotation are ignored. The engine's Instantiate(original,
                // position, rotation, parent) instead puts the copy at that world position and
                // rotation.
                rootTransform.parentRef = parent;
                parent.children.Add(rootTransform);
            }
            else if (placed)
            {
                rootTransform.localPos = position;
                rootTransform.localRot = rotation;
            }
            else
            {
                rootTransform.localPos = source.transformRef.position;
                rootTransform.localRot = source.transformRef.rotation;
            }
            Engine.Refresh(root);
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject source, SceneData scene, Dictionary<Object, Object> map)
        {
            Transform from = source.transformRef;
            GameObject copy = new GameObject(source.name, scene, from.GetType());
            copy.active = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            Transform to = copy.transformRef;
            to.localPos = from.localPos;
            to.localRot = from.localRot;
            to.localScl = from.localScl;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)CreateInstance(c.GetType());
                if (c is Behaviour behaviour)
                {
                    ((Behaviour)clone).enabledFlag = behaviour.enabledFlag;
                }
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.children)
            {
                Transform childCopy = CloneTree(child.go, scene, map).transformRef;
                childCopy.parentRef = to;
                to.children.Add(childCopy);
            }
            return copy;
        }

        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // Fields declared below Component/Behaviour/MonoBehaviour (their own state is not copied this way).
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                bool standIn = t.Assembly == standIns;
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!standIn && !IsSerialized(f)))
                    {
                        continue;
                    }
                    f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy here. For a script, the engine's serializer
            // instead gives the clone an empty array or List<>, and a new instance for a null
            // [Serializable] class field.
            if (value == null || value is string || depth > 10)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Delegate d)
            {
                return RemapDelegate(d, map);
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || (type.IsValueType && type.Assembly == standIns))
            {
                return value;
            }
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                Type element = type.GetElementType();
                if (result.Rank == 1 && !element.IsPrimitive && !element.IsEnum && element != typeof(string))
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        result.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                    }
                }
                return result;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    result.Add(CloneValue(item, map, depth + 1));
                }
                return result;
            }
            if (value is IDictionary dictionary && type.IsGenericType)
            {
                IDictionary result = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[entry.Key] = CloneValue(entry.Value, map, depth + 1);
                }
                return result;
            }
            if (IsPlainSerializable(type))
            {
                // The copy keeps the value's runtime type, so a subclass instance stays a
                // subclass. The engine's serializer without [SerializeReference] rebuilds it as
                // the field's declared type.
                object result = type.IsValueType ? value : CreateInstance(type);
                CopyFields(value, result, map, depth + 1);
                return result;
            }
            return value;
        }

        private static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate part = single;
                if (single.Target is Object target && map.TryGetValue(target, out Object copy))
                {
                    part = Delegate.CreateDelegate(single.GetType(), copy, single.Method);
                }
                result = Delegate.Combine(result, part);
            }
            return result;
        }

        // How the engine decides which fields of a script it serializes.
        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            Type element = null;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                element = t.GetElementType();
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                element = t.GetGenericArguments()[0];
            }
            if (element != null)
            {
                return !element.IsArray && !(element.IsGenericType && element.GetGenericTypeDefinition() == typeof(List<>))
                    && IsSerializableType(element);
            }
            return IsPlainSerializable(t);
        }

        // The engine's value types (Vector3, Color ...) and [Serializable] classes and structs outside System.
        private static bool IsPlainSerializable(Type t)
        {
            if (t.IsValueType && t.Assembly == standIns)
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
                && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }
    }
}
