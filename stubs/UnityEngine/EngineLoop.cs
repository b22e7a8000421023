// Stand-in for UnityEngine (the game engine), not the engine itself: the frame loop the host and tests drive, and the life cycle behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: plays the engine's frame loop. One Step is one frame, in the engine's order:
    /// scene loading, Start, FixedUpdate (as many fixed steps as the time allows), Update, coroutines,
    /// Invokes, LateUpdate, WaitForEndOfFrame coroutines, then the destroys that are due.
    /// </summary>
    public static class EngineLoop
    {
        private static double fixedAccumulator;

        /// <summary>Raised at the end of Reset; stand-ins with static state clear it here.</summary>
        public static event Action OnReset;

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            if (deltaTime < 0f)
            {
                throw new ArgumentOutOfRangeException(nameof(deltaTime));
            }
            Time.BeginFrame(deltaTime);
            SceneManager.AdvanceOperations();
            Engine.RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator + 1e-6 >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float frameDelta = Time.SwapDeltaTime(Time.fixedDeltaTime);
                Engine.RunMessage("FixedUpdate");
                Coroutines.Run(Coroutines.Phase.Fixed);
                Time.SwapDeltaTime(frameDelta);
            }
            Engine.RunMessage("Update");
            Coroutines.Run(Coroutines.Phase.Frame);
            Invokes.Run();
            Engine.RunMessage("LateUpdate");
            Coroutines.Run(Coroutines.Phase.EndOfFrame);
            Engine.RunDestroys();
            PlayerPrefs.Flush();
        }

        /// <summary>Steps frames of deltaTime until seconds of frame time have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            if (deltaTime <= 0f)
            {
                throw new ArgumentOutOfRangeException(nameof(deltaTime));
            }
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step(deltaTime);
            }
        }

        /// <summary>
        /// Destroys every object (without calling the game), every scene and prefab, clears the registered
        /// scenes and Resources, resets Time, Application and PlayerPrefs' cache, then raises OnReset.
        /// </summary>
        public static void Reset()
        {
            Engine.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            fixedAccumulator = 0;
            SceneManager.Reset();
            Resources.Clear();
            Time.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Debug.isDebugBuild = false;
            if (OnReset != null)
            {
                OnReset();
            }
        }

        /// <summary>
        /// Makes a prefab: a root GameObject named name that belongs to no scene (no life cycle, not found by
        /// Find). Objects created while build runs are prefab objects too; build parents them under the root.
        /// Instantiate it to get live copies.
        /// </summary>
        public static GameObject CreatePrefab(string name, Action<GameObject> build)
        {
            Engine.prefabDepth++;
            try
            {
                GameObject root = new GameObject(name);
                if (build != null)
                {
                    build(root);
                }
                return root;
            }
            finally
            {
                Engine.prefabDepth--;
            }
        }
    }

    /// <summary>The objects and the life cycle calls.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // While above 0 (a scene being built) objects are not woken; the scene wakes them when built.
        internal static int suppress;
        // While above 0 (EngineLoop.CreatePrefab) new objects are prefab objects.
        internal static int prefabDepth;
        internal static SceneData buildingScene;

        /// <summary>Where a new root object goes: no scene (prefab), the scene being built, or the active scene.</summary>
        internal static SceneData CreationScene()
        {
            if (prefabDepth > 0)
            {
                return null;
            }
            return buildingScene ?? SceneManager.ActiveData;
        }

        internal static bool IsLive(GameObject go)
        {
            return go.sceneData != null && go.activeInHierarchy;
        }

        // ---- life cycle ----

        /// <summary>Brings the life cycle of go and its children in line with their activity: Awake/OnEnable or OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (IsLive(go))
            {
                if (suppress > 0)
                {
                    return;
                }
                go.activeCached = true;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        Wake(mb);
                    }
                    if (!IsLive(go))
                    {
                        break;
                    }
                }
            }
            else if (go.activeCached)
            {
                go.activeCached = false;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        if (mb.enableCalled)
                        {
                            mb.enableCalled = false;
                            Call(mb, "OnDisable");
                        }
                        Coroutines.StopAll(mb);
                        Invokes.Cancel(mb);
                    }
                }
            }
            foreach (Transform child in go.transformRef.children.ToArray())
            {
                Refresh(child.go);
            }
        }

        internal static void WakeIfLive(MonoBehaviour mb)
        {
            if (suppress > 0 || !IsLive(mb.go))
            {
                return;
            }
            if (mb.go.activeCached)
            {
                Wake(mb);
            }
            else
            {
                Refresh(mb.go);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !IsLive(mb.go))
                {
                    return;
                }
            }
            if (mb.enabledFlag && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
                if (!mb.started)
                {
                    pendingStart.Add(mb);
                }
            }
        }

        internal static void RunStarts()
        {
            for (int round = 0; round < 100 && pendingStart.Count > 0; round++)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (!mb.destroyed && mb.enableCalled && !mb.started)
                    {
                        mb.started = true;
                        if (Call(mb, "Start") is IEnumerator routine)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }
        }

        /// <summary>Calls a per-frame message (Update, FixedUpdate, LateUpdate) on every started, enabled, active script.</summary>
        internal static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.enableCalled && mb.started)
                {
                    Call(mb, message);
                }
            }
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        // Exceptions from the game's code come out unwrapped.
        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>The most derived instance method of that name and parameter count, any visibility, declared below MonoBehaviour.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls methodName on every script of go (one parameter taking value, or none). True if any had it.</summary>
        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                {
                    continue;
                }
                MethodInfo one = FindMethod(mb.GetType(), methodName, 1);
                MethodInfo none = FindMethod(mb.GetType(), methodName, 0);
                bool oneFits = false;
                if (one != null)
                {
                    Type parameter = one.GetParameters()[0].ParameterType;
                    oneFits = value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value);
                }
                MethodInfo chosen = value != null ? (oneFits ? one : none) : (none ?? (oneFits ? one : null));
                if (chosen != null)
                {
                    received = true;
                    Invoke(chosen, mb, chosen == one ? new object[] { value } : null);
                }
            }
            return received;
        }

        /// <summary>Active objects in scenes (creation order), or their components of the given type; with includeInactive also inactive ones.</summary>
        internal static IEnumerable<Object> FindActive(Type type, bool includeInactive = false)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (includeInactive ? go.sceneData == null || go.destroyed || go.destroying : !IsLive(go))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeDouble + delay));
        }

        internal static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<Object> due = new List<Object>();
                pendingDestroys.RemoveAll(p =>
                {
                    if (p.Value <= Time.timeDouble + 1e-6)
                    {
                        due.Add(p.Key);
                        return true;
                    }
                    return false;
                });
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>OnDisable, then OnDestroy, for go and its children; then they are gone.</summary>
        private static void DestroyGameObject(GameObject go)
        {
            if (go.destroying)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                g.destroying = true;
            }
            Refresh(go);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        Call(mb, "OnDestroy");
                    }
                }
            }
            Transform parent = go.transformRef.parentRef;
            if (parent != null)
            {
                RemoveRef(parent.children, go.transformRef);
            }
            foreach (GameObject g in all)
            {
                Forget(g);
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transformRef.children)
            {
                CollectTree(child.go, into);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Call(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb);
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                RemoveRef(behaviours, mb);
            }
            RemoveRef(c.go.components, c);
            c.destroyed = true;
        }

        // Marks go and its components destroyed and drops them from the lists.
        private static void Forget(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    Invokes.Cancel(mb);
                    RemoveRef(behaviours, mb);
                }
                c.destroyed = true;
            }
            RemoveRef(objects, go);
            go.destroyed = true;
        }

        /// <summary>Everything gone at once, without calling the game (EngineLoop.Reset).</summary>
        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            pendingDestroys.Clear();
            suppress = 0;
            prefabDepth = 0;
            buildingScene = null;
        }

        // ---- list helpers by reference (Object.Equals treats all destroyed objects as equal) ----

        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int index = IndexOfRef(list, item);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
        }
    }
}
