// Stand-in for the Unity engine's player loop, not the engine itself. The host (the example and the
// tests) registers scenes by name and assets by path here, steps frames, holds keys and touches,
// and sends the app to the background and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<string, Action> mScenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> mAssets = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> mMethods = new Dictionary<(Type, string, Type), MethodInfo>();
        private static readonly List<GameObject> mObjects = new List<GameObject>();
        private static readonly List<GameObject> mDestroyList = new List<GameObject>();
        internal static readonly HashSet<KeyCode> mKeys = new HashSet<KeyCode>();
        internal static readonly List<Finger> mFingers = new List<Finger>();
        private static string mPendingScene;
        private static bool mBuilding;
        private static bool mAssetMode;
        private static int mFrameCount;
        private static int mNextFingerId;

        /// <summary>
        /// Makes the asset for a path that Resources.Load asks for, or gives null.
        /// </summary>
        public static Func<string, Object> AssetMaker;

        public static string SceneName { get; private set; }

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// The objects of the scene, active or not, in the order they were made.
        /// </summary>
        public static GameObject[] Objects
        {
            get { return mObjects.ToArray(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            mScenes[name] = build;
        }

        /// <summary>
        /// Runs make with the objects it creates kept outside the scene, as prefabs are.
        /// </summary>
        public static T MakeAsset<T>(Func<T> make)
        {
            bool was = mAssetMode;
            mAssetMode = true;
            try
            {
                return make();
            }
            finally
            {
                mAssetMode = was;
            }
        }

        /// <summary>
        /// One frame: a scene load asked for between frames, Start, Update, coroutines, then the
        /// end of the frame: destroyed objects go, and a scene load asked for in the frame happens,
        /// its scripts started before the next frame's Update.
        /// </summary>
        public static void Step(float seconds)
        {
            LoadPendingScene();
            ++mFrameCount;
            Time.deltaTime = seconds * Time.timeScale;

            MonoBehaviour[] scripts = Scripts();
            StartScripts(scripts);
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s) && s.mStarted)
                {
                    Call(s, "Update", null);
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                foreach (Routine r in s.mRoutines.ToArray())
                {
                    if (s.IsAlive && s.gameObject.activeInHierarchy && !r.Step())
                    {
                        s.mRoutines.Remove(r);
                    }
                }
            }

            mKeys.Clear();
            mFingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            foreach (Finger f in mFingers)
            {
                f.phase = TouchPhase.Stationary;
            }
            DestroyPending();
            if (LoadPendingScene())
            {
                StartScripts(Scripts());
            }
        }

        public static void HoldKey(KeyCode key)
        {
            mKeys.Add(key);
        }

        /// <summary>
        /// A finger goes down at a screen point and stays until released; gives its id.
        /// </summary>
        public static int Touch(Vector2 position)
        {
            mFingers.Add(new Finger { id = ++mNextFingerId, position = position, phase = TouchPhase.Began });
            return mNextFingerId;
        }

        public static void Release(int fingerId)
        {
            foreach (Finger f in mFingers)
            {
                if (f.id == fingerId)
                {
                    f.phase = TouchPhase.Ended;
                }
            }
        }

        /// <summary>
        /// The app goes to the background (true) or comes back (false).
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour s in Scripts())
            {
                if (s.IsAlive && s.mAwoken && s.gameObject.activeInHierarchy)
                {
                    Call(s, "OnApplicationPause", paused);
                }
            }
        }

        internal sealed class Finger
        {
            internal int id;
            internal Vector2 position;
            internal TouchPhase phase;
        }

        internal sealed class Routine
        {
            private readonly IEnumerator mBody;
            private float mWait;
            private int mFrame;

            internal Routine(IEnumerator body)
            {
                mBody = body;
            }

            // Runs to the next yield; false when the routine has ended.
            internal bool Advance()
            {
                mFrame = mFrameCount;
                if (!mBody.MoveNext())
                {
                    return false;
                }
                mWait = mBody.Current is WaitForSeconds w ? w.mSeconds : 0f;
                return true;
            }

            internal bool Step()
            {
                if (mFrame == mFrameCount)
                {
                    return true;
                }
                if (mWait > 0f)
                {
                    mWait -= Time.deltaTime;
                    if (mWait > 1e-5f)
                    {
                        return true;
                    }
                }
                return Advance();
            }
        }

        internal static void Register(GameObject go)
        {
            if (!mAssetMode)
            {
                go.mInScene = true;
                mObjects.Add(go);
            }
        }

        // Awake, once, for each script of the hierarchy whose object is active in the scene. A
        // scene being built waits until it is whole.
        internal static void AwakeTree(GameObject root)
        {
            if (mBuilding || !root.mInScene)
            {
                return;
            }
            foreach (MonoBehaviour s in root.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!s.mAwoken && s.IsAlive && s.gameObject.activeInHierarchy)
                {
                    s.mAwoken = true;
                    Call(s, "Awake", null);
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            mDestroyList.Add((GameObject)obj);
        }

        internal static void RequestScene(string name)
        {
            mPendingScene = name;
        }

        internal static Object LoadAsset(string path)
        {
            if (!mAssets.TryGetValue(path, out Object asset) && AssetMaker != null)
            {
                asset = MakeAsset(() => AssetMaker(path));
                if (asset)
                {
                    mAssets[path] = asset;
                }
            }
            return asset;
        }

        /// <summary>
        /// Calls the named method, whatever its access, declared by the script's class or a base
        /// class, with arg when it takes one; false when there is none.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string name, object arg)
        {
            MethodInfo method = FindMethod(script.GetType(), name, arg);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { arg };
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name, arg == null ? null : arg.GetType());
            if (mMethods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)));
                    if (m.Name == name && fits)
                    {
                        found = m;
                        break;
                    }
                }
            }
            mMethods[key] = found;
            return found;
        }

        private static void StartScripts(MonoBehaviour[] scripts)
        {
            foreach (MonoBehaviour s in scripts)
            {
                if (Runs(s) && !s.mStarted)
                {
                    s.mStarted = true;
                    Call(s, "Start", null);
                }
            }
        }

        private static bool Runs(MonoBehaviour s)
        {
            return s.IsAlive && s.mAwoken && s.enabled && s.gameObject.activeInHierarchy;
        }

        private static MonoBehaviour[] Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in mObjects)
            {
                list.AddRange(go.GetComponents<MonoBehaviour>());
            }
            return list.ToArray();
        }

        private static void DestroyPending()
        {
            GameObject[] list = mDestroyList.ToArray();
            mDestroyList.Clear();
            foreach (GameObject go in list)
            {
                DestroyNow(go);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.mDestroyed = true;
            go.transform.Attach(null);
            mObjects.Remove(go);
        }

        // Every object not kept by DontDestroyOnLoad goes, then the registered scene is built and
        // its active objects awake; false when no scene was loaded.
        private static bool LoadPendingScene()
        {
            string name = mPendingScene;
            mPendingScene = null;
            if (name == null)
            {
                return false;
            }
            if (!mScenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            DestroyPending();
            foreach (GameObject go in mObjects.ToArray())
            {
                if (go.transform.parent == null && !go.mKeep)
                {
                    DestroyNow(go);
                }
            }
            SceneName = name;
            mBuilding = true;
            try
            {
                build();
            }
            finally
            {
                mBuilding = false;
            }
            foreach (GameObject go in mObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    AwakeTree(go);
                }
            }
            return true;
        }
    }
}
