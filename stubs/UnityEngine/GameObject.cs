// Stand-in for UnityEngine (the game engine), not the engine itself: GameObject (components, activation, tags, messages, Find).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal Transform transformRef;
        internal readonly List<Component> components = new List<Component>();
        // The scene it belongs to; null for a prefab asset (no life cycle, not found by Find).
        internal SceneData sceneData;
        // Whether the life cycle last saw it active (Awake/OnEnable done, OnDisable not yet).
        internal bool activeCached;
        internal bool destroying;
        internal bool active = true;

        public GameObject(string name, params Type[] components)
            : this(name, Engine.CreationScene(), typeof(Transform))
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Engine.Refresh(this);
        }

        internal GameObject(string name, SceneData scene, Type transformType)
        {
            this.name = name;
            sceneData = scene;
            Transform t = (Transform)Activator.CreateInstance(transformType, true);
            t.go = this;
            transformRef = t;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is kept here, while the engine throws when the tag is set to one that is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is kept here, while the engine logs an error and keeps the old layer for a value
        /// outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || destroying || !active)
                {
                    return false;
                }
                Transform parent = transformRef.parentRef;
                return parent == null || parent.go.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        internal void MoveToScene(SceneData scene)
        {
            sceneData = scene;
            foreach (Transform child in transformRef.children)
            {
                child.go.MoveToScene(scene);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component of any Component type (parameterless constructor), after the ones its [RequireComponent] names.</summary>
        public Component AddComponent(Type componentType)
        {
            if (destroyed)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return componentType == typeof(RectTransform) ? transformRef.MakeRect() : transformRef;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = require.requiredType;
                if (needed != null && !needed.IsAbstract && GetComponent(needed) == null)
                {
                    AddComponent(needed);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.WakeIfLive(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true, false);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, true, includeInactive, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, true, includeInactive, false);
            return found.ToArray();
        }

        /// <summary>This object's or the nearest parent's component; like the engine, only on active objects.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (t.go.activeInHierarchy)
                {
                    T found = t.go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        // Depth first, this object first.
        private bool Collect<T>(List<T> into, bool children, bool includeInactive, bool firstOnly)
        {
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                {
                    if (c is T found)
                    {
                        into.Add(found);
                        if (firstOnly)
                        {
                            return true;
                        }
                    }
                }
            }
            if (children)
            {
                foreach (Transform child in transformRef.children)
                {
                    if (child.go.Collect(into, true, includeInactive, firstOnly))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // ---- messages ----

        /// <summary>Calls methodName (any visibility, one parameter taking value, or none) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = Engine.SendMessageTo(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- finding (active objects in loaded scenes only) ----

        public static GameObject Find(string name)
        {
            foreach (Object o in Engine.FindActive(typeof(GameObject)))
            {
                if (o.name == name)
                {
                    return (GameObject)o;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike the engine, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike the engine, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Object o in Engine.FindActive(typeof(GameObject)))
            {
                if (((GameObject)o).tag == tag)
                {
                    found.Add((GameObject)o);
                }
            }
            return found.ToArray();
        }
    }
}
