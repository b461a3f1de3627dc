// Stand-in for the Unity player loop, the host side that Unity itself would be: it keeps the
// objects, runs frames (Awake, OnEnable, Start, Update, coroutines, then Destroy and scene loads at
// the end of the frame) and delivers trigger and collision messages. Used by the example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
            public bool realtime;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> dying = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneName = string.Empty, loadingScene;
        static bool building;
        static int frame;
        static double time, realtime;

        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds, where Unity's frame time varies with the device.
        /// </summary>
        public const float Step = 0.02f;

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        public static IEnumerable<GameObject> Objects() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        internal static IEnumerable<Component> Components() { return Objects().SelectMany(g => g.components).ToList(); }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Components().OfType<MonoBehaviour>().Where(m => m.enabled && !dying.Contains(m.gameObject)).ToList();
        }

        /// <summary>Calls a script's method by name as the engine does: an exception is logged and the frame goes on.</summary>
        internal static void Send(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m != null) Run(target, m, args);
        }

        public static void Run(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (building) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        internal static void Activated(GameObject g)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Wake(m);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            try { if (!r.steps.MoveNext()) return false; }
            catch (Exception e) { Debug.Log(e); return false; }
            r.frame = frame;
            r.realtime = r.steps.Current is WaitForSecondsRealtime;
            if (r.steps.Current is WaitForSeconds w) r.until = time + w.seconds;
            else if (r.steps.Current is WaitForSecondsRealtime wr) r.until = realtime + wr.seconds;
            else r.until = 0;
            return true;
        }

        /// <summary>Runs one frame of Step seconds.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            realtime += Step;

            List<MonoBehaviour> starting;
            while ((starting = Scripts().Where(m => !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in starting) { m.started = true; Send(m, "Start"); }
            // Only Start and Update are sent; FixedUpdate and LateUpdate, which Unity also calls,
            // are never called here.
            foreach (MonoBehaviour m in Scripts()) if (m.started) Send(m, "Update");

            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.frame == frame || (r.realtime ? realtime : time) < r.until - 1e-6) continue;
                if (!Advance(r)) routines.Remove(r);
            }
            EndOfFrame();
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / Step - 1e-6); i++) Frame();
        }

        static void EndOfFrame()
        {
            foreach (Object o in dying.ToList())
                if (o is GameObject g) Kill(g); else o.destroyed = true;
            dying.Clear();
            if (loadingScene == null) return;

            foreach (GameObject g in objects.ToList())
            {
                Transform root = g.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) Kill(g);
            }
            sceneName = loadingScene;
            loadingScene = null;
            int first = objects.Count;
            building = true;
            scenes[sceneName]();
            building = false;
            foreach (GameObject g in objects.Skip(first).ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Wake(m);
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>The other object's collider meets the target's: OnTriggerEnter where the target's collider is a trigger, else OnCollisionEnter.</summary>
        public static void Enter(GameObject target, GameObject other)
        {
            Collider own = target.GetComponent<Collider>();
            if (own != null && !own.enabled) return;
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList())
                if (own != null && !own.isTrigger) Send(m, "OnCollisionEnter", new Collision { gameObject = other });
                else Send(m, "OnTriggerEnter", other.GetComponent<Collider>());
        }

        /// <summary>Forgets every object, saved preference and time setting, as a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            routines.Clear();
            dying.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            time = realtime = 0;
            sceneName = string.Empty;
            loadingScene = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
