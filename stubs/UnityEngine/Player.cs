// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: the small player loop that the
// engine would run, and its time, scene loading, resources and saved preferences. Player is the
// host's side of it (not a Unity API): example/ and the tests register assets, load scenes and run
// frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;

        /// <summary>
        /// Builds the named scene when Application.LoadLevel asks for it.
        /// </summary>
        public static Action<string> loadScene;

        /// <summary>
        /// Starts afresh: no scene objects, assets, routines or preferences, and time 0.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            assets.Clear();
            routines.Clear();
            frame = 0;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// Makes an asset that Resources.Load finds under the path; a prefab leaves the scene.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            scene.Remove(asset as GameObject);
        }

        /// <summary>
        /// One frame: new behaviours get Awake and OnEnable, then Start, then every active behaviour
        /// gets Update, then the routines that are due go on to their next yield.
        /// </summary>
        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject gameObject in scene.ToArray())
            {
                if (gameObject.activeSelf)
                {
                    gameObject.components.ForEach(component => { if (component is MonoBehaviour) live.Add((MonoBehaviour)component); });
                }
            }
            List<MonoBehaviour> fresh = live.FindAll(behaviour => !behaviour.awoken);
            foreach (MonoBehaviour behaviour in fresh)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in fresh)
            {
                if (behaviour && behaviour.enabled)
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner)
                {
                    routines.Remove(routine);
                }
                else if (Time.time + 0.0001f >= routine.due)
                {
                    routines.Remove(routine);
                    Step(routine.owner, routine.body);
                }
            }
        }

        /// <summary>
        /// Runs frames for that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
            {
                Frame();
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator body)
        {
            try
            {
                if (!body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            WaitForSeconds wait = body.Current as WaitForSeconds;
            routines.Add(new Routine { owner = owner, body = body, due = wait != null ? Time.time + wait.seconds : (frame + 1) / 60f });
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                if (method != null)
                {
                    method.Invoke(behaviour, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void LoadLevel(string name)
        {
            Array.ForEach(scene.ToArray(), Object.Destroy);
            loadScene(name);
        }
    
    }

    public static class Application
    {
        /// <summary>
        /// The old scene's objects are destroyed and the host builds the named one.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Player.LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("CaptureScreenshot: " + filename);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game time: each frame lasts 1/60 s.
        /// </summary>
        public static float time
        {
            get { return Player.frame / 60f; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            Player.assets.TryGetValue(path, out asset);
            return asset;
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>
    /// Kept in memory for as long as the program runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
