// Stand-in for the Unity engine's player loop and scene management: one frame is 1/60 s of input,
// fixed steps, Starts, Updates, coroutines, then pending destroys and a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that a host drives with RunFrame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();
        internal static readonly List<GameObject> pendingRemovals = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static double fixedTime;

        /// <summary>
        /// The live root objects, in order.
        /// </summary>
        public static IEnumerable<GameObject> rootObjects
        {
            get { return roots.Where(t => !t.isDestroyed).Select(t => t.gameObject).ToList(); }
        }

        public static void RunFrame()
        {
            frame++;
            fixedTime += Time.frameTime * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                FixedStep();
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started || !IsRunning(mb)) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && IsRunning(mb)) Send(mb, "Update");
            }
            StepCoroutines();
            foreach (GameObject go in pendingRemovals.ToList())
            {
                go.transform.parent?.children.Remove(go.transform);
                roots.Remove(go.transform);
            }
            pendingRemovals.Clear();
            SceneManager.LoadPending();
            Input.Clear();
        }

        static void FixedStep()
        {
            foreach (GameObject go in AllObjects().Where(g => g.activeInHierarchy))
            {
                Rigidbody2D rig = go.GetComponent<Rigidbody2D>();
                // Bodies only move by their velocity here, with no gravity, drag or collision,
                // unlike Unity's 2D physics, which applies gravity by default and resolves
                // contacts.
                if (rig != null) rig.position += rig.velocity * Time.fixedDeltaTime;
            }
            foreach (MonoBehaviour mb in Live())
            {
                // Starts run after the fixed steps, so a behaviour added this frame gets no
                // FixedUpdate until the next frame, whereas Unity calls Start before a script's
                // first FixedUpdate.
                if (mb.started && IsRunning(mb)) Send(mb, "FixedUpdate");
            }
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.isDestroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (Transform root in roots.ToList()) Gather(root, all);
            return all;
        }

        static void Gather(Transform t, List<GameObject> all)
        {
            if (t.isDestroyed) return;
            all.Add(t.gameObject);
            foreach (Transform child in t.children) Gather(child, all);
        }

        static List<MonoBehaviour> Live()
        {
            return AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Calls a message on a behaviour if it has one; an exception is logged, as Unity does, and
        /// the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = Messages.Find(mb.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeFrame = frame + 1;
            // Only WaitForSeconds delays longer than one frame here: any other yielded value, a
            // nested coroutine included, resumes next frame, while Unity waits for a yielded
            // coroutine to end.
            co.waitLeft = co.routine.Current is WaitForSeconds wait ? wait.seconds : 0;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co) || frame < co.resumeFrame) continue;
                co.waitLeft -= Time.deltaTime;
                if (co.waitLeft <= 1e-6f) Resume(co);
            }
        }

        internal static void StopCoroutines(GameObject go)
        {
            coroutines.RemoveAll(c => c.owner.gameObject == go || !c.owner.gameObject.activeInHierarchy);
        }
    }

}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loading with builders that the host registers by name.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>
        /// The name of the scene built last.
        /// </summary>
        public static string loadedScene { get; private set; }

        /// <summary>
        /// Registers the code that builds a scene's root objects.
        /// </summary>
        public static void Register(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject go in PlayerLoop.rootObjects)
            {
                if (!PlayerLoop.keptOnLoad.Contains(go))
                {
                    Object.Destroy(go);
                    PlayerLoop.roots.Remove(go.transform);
                }
            }
            PlayerLoop.pendingRemovals.Clear();
            loadedScene = sceneName;
            // An unregistered name throws KeyNotFoundException inside RunFrame after the old roots
            // are destroyed; Unity instead logs an error and keeps the current scene.
            builders[sceneName]();
        }
    }
}
