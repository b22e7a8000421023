// Stand-in for UnityEngine (the game engine), not the engine itself: scenes, registered by the host with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal sealed class SceneData
    {
        internal string name;
        internal int buildIndex;
        internal bool isLoaded;
    }

    /// <summary>A handle to a scene; default(Scene) is not a valid scene.</summary>
    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data == null ? null : data.name; }
        }

        public int buildIndex
        {
            get { return data == null ? -1 : data.buildIndex; }
        }

        public bool isLoaded
        {
            get { return data != null && data.isLoaded; }
        }

        /// <summary>The scene's objects without a parent, in the order they were made.</summary>
        public GameObject[] GetRootGameObjects()
        {
            if (!isLoaded)
            {
                throw new ArgumentException("The scene is not loaded.");
            }
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.sceneData == data && go.transformRef.parentRef == null)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        /// <summary>
        /// Equals(object) and GetHashCode are not overridden in this stub, unlike Unity's Scene,
        /// which overrides both on its handle; a Scene used as a dictionary key or compared through
        /// object gets .NET's default struct behaviour here.
        /// </summary>
        public static bool operator ==(Scene a, Scene b)
        {
            return a.data == b.data;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.data != b.data;
        }
    }

    /// <summary>
    /// Loads and unloads the scenes the host registered. A load advances over frames (progress 0.45, 0.9,
    /// then, if allowSceneActivation, the scene is built and isDone); an unload destroys the scene's objects
    /// on its first frame and is done on the next. Operations run one after the other, in request order.
    /// Before any load there is one empty untitled scene (build index -1), where new objects go.
    /// </summary>
    public static class SceneManager
    {
        private sealed class Registration
        {
            internal int buildIndex;
            internal string name;
            internal Action build;
        }

        private sealed class Operation
        {
            internal AsyncOperation op;
            internal Registration load;
            internal LoadSceneMode mode;
            internal SceneData unload;
        }

        private static readonly Dictionary<int, Registration> registered = new Dictionary<int, Registration>();
        private static readonly List<SceneData> loaded = new List<SceneData>();
        private static readonly List<Operation> queue = new List<Operation>();
        private static SceneData active;

        internal static SceneData ActiveData
        {
            get
            {
                if (active == null)
                {
                    active = NewScene("", -1);
                    active.isLoaded = true;
                    loaded.Add(active);
                }
                return active;
            }
        }

        /// <summary>Stand-in only: the scene at buildIndex; build creates its root objects (they wake once it is done).</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            Registration r = new Registration();
            r.buildIndex = buildIndex;
            r.name = name;
            r.build = build;
            registered[buildIndex] = r;
        }

        public static int sceneCount
        {
            get
            {
                SceneData ensure = ActiveData;
                return loaded.Count;
            }
        }

        public static Scene GetSceneAt(int index)
        {
            SceneData ensure = ActiveData;
            if (index < 0 || index >= loaded.Count)
            {
                throw new ArgumentException("Invalid scene index " + index);
            }
            return new Scene(loaded[index]);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData s in loaded)
            {
                if (s.buildIndex == buildIndex)
                {
                    return new Scene(s);
                }
            }
            return new Scene(null);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveData);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                Debug.LogError("SceneManager.SetActiveScene failed; the scene is not loaded.");
                return false;
            }
            active = scene.data;
            return true;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            registered.TryGetValue(sceneBuildIndex, out Registration r);
            return QueueLoad(r, "build index " + sceneBuildIndex, mode);
        }

        private static AsyncOperation QueueLoad(Registration r, string what, LoadSceneMode mode)
        {
            if (r == null)
            {
                Debug.LogError("Scene " + what + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            Operation o = new Operation();
            o.op = new AsyncOperation();
            o.load = r;
            o.mode = mode;
            queue.Add(o);
            return o.op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // This stub lets the only loaded scene be unloaded, unlike Unity, which refuses to
            // unload the last loaded scene. Here Unload empties loaded and sets active to null,
            // and the next read of ActiveData creates a fresh untitled scene with build index -1.
            if (!scene.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid or not loaded.");
                return null;
            }
            Operation o = new Operation();
            o.op = new AsyncOperation();
            o.unload = scene.data;
            queue.Add(o);
            return o.op;
        }

        /// <summary>Called once a frame by EngineLoop.Step: moves the first queued operation on.</summary>
        internal static void AdvanceOperations()
        {
            if (queue.Count == 0)
            {
                return;
            }
            Operation o = queue[0];
            if (o.load != null)
            {
                if (o.op.progress < 0.9f)
                {
                    o.op.progress = o.op.progress < 0.45f ? 0.45f : 0.9f;
                    return;
                }
                if (!o.op.allowSceneActivation)
                {
                    return;
                }
                queue.RemoveAt(0);
                Build(o.load, o.mode);
            }
            else if (o.op.progress < 0.9f)
            {
                Unload(o.unload);
                o.op.progress = 0.9f;
                return;
            }
            else
            {
                queue.RemoveAt(0);
            }
            o.op.progress = 1f;
            o.op.isDone = true;
        }

        private static void Build(Registration r, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray())
                {
                    Unload(s);
                }
            }
            SceneData scene = NewScene(r.name, r.buildIndex);
            loaded.Add(scene);
            SceneData outer = Engine.buildingScene;
            Engine.suppress++;
            Engine.buildingScene = scene;
            try
            {
                if (r.build != null)
                {
                    r.build();
                }
            }
            finally
            {
                Engine.suppress--;
                Engine.buildingScene = outer;
            }
            scene.isLoaded = true;
            if (mode == LoadSceneMode.Single || active == null)
            {
                active = scene;
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transformRef.parentRef == null)
                {
                    Engine.Refresh(go);
                }
            }
        }

        // Destroys the scene's objects (OnDisable, OnDestroy) and drops it.
        private static void Unload(SceneData scene)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.sceneData == scene && go.transformRef.parentRef == null)
                {
                    Engine.DestroyNow(go);
                }
            }
            scene.isLoaded = false;
            Engine.RemoveRef(loaded, scene);
            if (active == scene)
            {
                active = loaded.Count > 0 ? loaded[0] : null;
            }
        }

        private static SceneData NewScene(string name, int buildIndex)
        {
            SceneData s = new SceneData();
            s.name = name;
            s.buildIndex = buildIndex;
            return s;
        }

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
            queue.Clear();
            active = null;
        }
    }
}
