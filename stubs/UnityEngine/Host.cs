// Stand-in for the Unity engine (not the real engine): the host's own part, which the engine has no
// public call for: scenes registered by name and build index, and running one frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> buildIndex = new Dictionary<int, string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static int building;
        internal static string pendingLoad;

        // build creates the scene's objects and sets their fields.
        public static void AddScene(string name, Action build, int index = -1)
        {
            scenes[name] = build;
            if (index >= 0) buildIndex[index] = name;
        }

        // Start, Update, due Invokes, Destroys, then a pending scene load.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            List<Component> all = new List<Component>();
            foreach (GameObject go in objects.ToArray()) all.AddRange(go.components);
            foreach (Component c in all)
            {
                if (Live(c) && !c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in all)
            {
                if (Live(c) && c.started) Call(c, "Update");
            }
            foreach (Pending p in invokes.ToArray())
            {
                p.time -= Time.deltaTime;
                if (p.time > 0) continue;
                invokes.Remove(p);
                if (p.target) Call(p.target, p.method);
            }
            foreach (Object o in toDestroy.ToArray()) Kill(o);
            toDestroy.Clear();
            if (pendingLoad != null) Load();
        }

        static bool Live(Component c)
        {
            return c is MonoBehaviour mb && !c.destroyed && mb.enabled && c.gameObject.activeInHierarchy;
        }

        static void Load()
        {
            string name = pendingLoad;
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray()) Kill(go);
            invokes.Clear();
            Application.loadedLevelName = name;
            building++;
            scenes[name]();
            building--;
            foreach (GameObject go in objects.ToArray()) Refresh(go, false);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            // Destroying only flags the object, its components and its children, and then unlinks
            // them. No OnDisable or OnDestroy is called here, while Unity calls both on each
            // destroyed script.
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else
            {
                ((Component)o).gameObject.components.Remove((Component)o);
            }
        }

        // Awake when the object first becomes live, OnEnable each time it does.
        internal static void Refresh(GameObject go, bool children)
        {
            if (building > 0 || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (!go.activeInHierarchy)
                {
                    // An object going inactive gets no OnDisable here, unlike Unity, which calls
                    // it on each of its enabled scripts.
                    c.wasEnabled = false;
                    continue;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                bool on = mb.enabled && go.activeInHierarchy;
                if (on && !c.wasEnabled)
                {
                    c.wasEnabled = true;
                    Call(c, "OnEnable");
                }
                c.wasEnabled = on;
            }
            if (children)
            {
                foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject, true);
            }
        }

        // Calls a method by name, private ones included, with value if it takes a parameter.
        internal static void Call(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script goes on to the caller here, so inside Frame the rest
                // of the frame is skipped, while Unity logs the exception and carries on with the
                // other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
