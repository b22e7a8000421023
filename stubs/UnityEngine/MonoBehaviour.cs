// Stand-in for UnityEngine (the game engine), not the engine itself: MonoBehaviour (life cycle state, coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script. Its Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy
    /// (any visibility, inherited too) are called by the frame loop (see EngineLoop).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        internal override void OnEnabledChanged()
        {
            if (enabled)
            {
                Engine.WakeIfLive(this);
            }
            else if (enableCalled)
            {
                enableCalled = false;
                Engine.Call(this, "OnDisable");
            }
        }

        /// <summary>Runs routine up to its first yield now, then on in the frame loop. Null (with an error) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || go.sceneData == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                Coroutines.Stop(routine);
            }
        }

        /// <summary>Calls the method of that name (no parameters) after time seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time);
        }
    }
}
