// Stand-in for the Unity player's loop, the host's part: it wakes, starts and updates the
// behaviours, steps FixedUpdate and the 2D triggers, resumes coroutines and Invoke calls, and
// carries out delayed Destroy calls and scene loads. Reset clears it all for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances real time by exactly 1/60 s, whereas the Unity player's frame
        /// length varies from frame to frame.
        /// </summary>
        const float frameTime = 1f / 60f;
        const double fixedStep = 0.02;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(double at, GameObject go)> doomed = new List<(double, GameObject)>();
        internal static double time, realtime;
        static double fixedTime;
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public Action call;
            public double until;
            public bool unscaled;
            public int frame;
        }

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            time = realtime = fixedTime = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            PlayerPrefs.DeleteAll();
            Physics2D.touching.Clear();
            Input.down.Clear();
            SceneManager.Reset();
            Advertisements.Advertisement.Reset();
            CBAds.CBVideo.Reset();
            Store.AppStore.pays = false;
            Random.rng = new System.Random(0);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        public static void Frame()
        {
            frameCount++;
            realtime += frameTime;
            time += frameTime * Time.timeScale;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            while (Time.timeScale > 0 && fixedTime + fixedStep <= time + 1e-9)
            {
                fixedTime += fixedStep;
                Time.deltaTime = (float)fixedStep;
                foreach (MonoBehaviour b in Running())
                {
                    Send(b, "FixedUpdate");
                }
                Physics2D.Step();
            }
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (MonoBehaviour b in Running())
            {
                if (b.started)
                {
                    Send(b, "Update");
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.frame < frameCount && r.until <= (r.unscaled ? realtime : time) + 1e-9 && routines.Contains(r))
                {
                    if (r.call != null)
                    {
                        routines.Remove(r);
                        r.call();
                    }
                    else
                    {
                        Step(r);
                    }
                }
            }
            Input.down.Clear();
            foreach (var d in doomed.ToArray())
            {
                if (d.at <= time + 1e-9)
                {
                    doomed.Remove(d);
                    Remove(d.go);
                }
            }
            SceneManager.Finish();
        }

        // The enabled behaviours of active objects, in the order they were made.
        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken)
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (b.gameObject.destroyed)
            {
                return;
            }
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            bool loop = message == "Start" || message == "Update" || message == "FixedUpdate";
            if (m != null && (!loop || b.enabled && b.gameObject.activeInHierarchy))
            {
                m.Invoke(b, arg == null ? null : new[] { arg });
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled)
            {
                Send(b, "OnEnable");
            }
        }

        // Called after go was made active or inactive or moved: wakes or disables the behaviours
        // whose object changed state in the hierarchy.
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (now)
                    {
                        Wake(mb);
                    }
                    else if (mb.awoken)
                    {
                        routines.RemoveAll(r => r.owner == mb && r.steps != null);
                        if (mb.enabled)
                        {
                            Send(mb, "OnDisable");
                        }
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    HierarchyChanged(child.gameObject, wasActive);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.unscaled = r.steps.Current is WaitForSecondsRealtime;
            if (r.steps.Current is WaitForSeconds w)
            {
                r.until = time + w.seconds;
            }
            else if (r.steps.Current is WaitForSecondsRealtime rt)
            {
                r.until = realtime + rt.seconds;
            }
            else
            {
                r.until = 0;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            MethodInfo m = owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A name with no matching method leaves m null, and the call then throws when it comes
            // due; Unity instead logs an error and calls nothing.
            routines.Add(new Routine { owner = owner, call = () => m.Invoke(owner, null), until = time + delay, frame = frameCount });
        }

        internal static void Destroy(Object obj, float delay)
        {
            // The cast throws InvalidCastException for a component, whereas Unity's Destroy on a
            // component removes only that component.
            doomed.Add((time + delay, (GameObject)obj));
        }

        internal static void Remove(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            // Behaviours get OnDisable through SetActive but never OnDestroy here, whereas Unity
            // sends OnDestroy to the behaviours of each destroyed object.
            go.SetActive(false);
            go.destroyed = true;
            objects.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            go.transform.SetParent(null);
        }

        // Scene change: every object but those kept with DontDestroyOnLoad (and their children)
        // goes.
        internal static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Remove(go);
                }
            }
        }
    }
}
