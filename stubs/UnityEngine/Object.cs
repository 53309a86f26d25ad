// Stand-in for the Unity engine, not the engine itself: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the object life that the game's scripts rely on. Engine.cs
// runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models the life of Unity's objects in memory. A GameObject registers with Engine when it is
    /// made. Destroy only queues it for the end of Engine's frame, and after that the object
    /// compares equal to null. Instantiate copies a hierarchy and its fields before waking it.
    /// </summary>
    public class Object
    {
        private string mName;

        /// <summary>
        /// A component's name is its GameObject's.
        /// </summary>
        public string name
        {
            get { return this is Component c ? c.gameObject.name : mName; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    mName = value;
                }
            }
        }

        internal bool mDestroyed;

        internal virtual bool IsAlive
        {
            get { return !mDestroyed; }
        }

        // A destroyed or missing object is false and equals null.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && obj.IsAlive;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : (other == null && !this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Copies the whole hierarchy of a GameObject into the scene, every component with its
        /// serialized fields, references inside the copy pointed at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var components = new List<Component>();
            // Unlike Unity, the copy keeps the original's name with no (Clone) suffix, and an
            // original that is a Component rather than a GameObject throws InvalidCastException.
            GameObject copy = CopyTree((GameObject)original, null, map, components);
            foreach (Component src in components)
            {
                CopyFields(src, (Component)map[src], map);
            }
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.AwakeTree(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Engine.DestroyLater casts to GameObject, so passing a component throws here, where
            // Unity removes just that component.
            Engine.DestroyLater(obj);
        }

        /// <summary>
        /// Marks the root of the object's hierarchy, so a child keeps its whole tree; Unity honours
        /// only root objects and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).transform.root.gameObject.mKeep = true;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> components)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.mActiveSelf = src.mActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.mLocalPosition = src.transform.mLocalPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                go.transform.Attach(parent);
            }
            foreach (Component c in src.mComponents)
            {
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.mGameObject = go;
                go.mComponents.Add(d);
                map[c] = d;
                components.Add(c);
            }
            foreach (Transform child in src.transform.mChildren)
            {
                CopyTree(child.gameObject, go.transform, map, components);
            }
            return go;
        }

        // Engine components keep all their fields but MonoBehaviour's own state; scripts keep what the
        // engine serializes: public fields and [SerializeField] ones. The rest start as the script's
        // constructor sets them.
        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly)
                    {
                        continue;
                    }
                    // A public field marked [NonSerialized] is still copied here; Unity leaves it
                    // at its default in the copy.
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; ++i)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            // A List or other plain object is returned as is, so the original and the copy share
            // it; Unity's Instantiate gives the copy its own serialized list.
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal bool mActiveSelf = true;
        internal bool mInScene;
        internal bool mKeep;
        internal readonly List<Component> mComponents = new List<Component>();
        private readonly Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            // No OnEnable or OnDisable is called here, unlike Unity.
            mActiveSelf = value;
            if (value)
            {
                Engine.AwakeTree(this);
            }
            else
            {
                // Coroutines stop with their object.
                foreach (MonoBehaviour script in GetComponentsInChildren<MonoBehaviour>())
                {
                    script.mRoutines.Clear();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.mGameObject = this;
            mComponents.Add(component);
            Engine.AwakeTree(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T found && c.IsAlive)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in mComponents)
            {
                if (c is T found && c.IsAlive)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // Inactive children count here; Unity's GetComponentInChildren<T>() skips components
            // on inactive objects.
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        internal T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>(GetComponents<T>());
            foreach (Transform child in mTransform.mChildren)
            {
                list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return list.ToArray();
        }

        /// <summary>
        /// Calls the named method, whatever its access, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The first active object of the scene with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
            {
                // Only an exact name matches; Unity's Find also takes a hierarchy path such as
                // a/b.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
        }

        internal override bool IsAlive
        {
            get { return mGameObject != null && mGameObject.IsAlive; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal List<Engine.Routine> mRoutines = new List<Engine.Routine>();

        /// <summary>
        /// Runs the routine to its first yield now; `yield return null` resumes it next frame,
        /// a WaitForSeconds after that much scaled time.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine(routine);
            if (r.Advance())
            {
                mRoutines.Add(r);
            }
        }

        public void StartCoroutine(string methodName)
        {
            // A missing method gives null, so the Invoke below throws NullReferenceException;
            // Unity logs an error instead.
            MethodInfo method = Engine.FindMethod(GetType(), methodName, null);
            StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Vector3 mLocalPosition;
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Transform mParent;

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        /// <summary>
        /// The world position: the parent's position plus the parent's scale times localPosition.
        /// Rotation is not applied.
        /// </summary>
        public Vector3 position
        {
            get
            {
                return mParent == null ? mLocalPosition : mParent.position + Vector3.Scale(mParent.LossyScale, mLocalPosition);
            }
            set
            {
                if (mParent == null)
                {
                    mLocalPosition = value;
                    return;
                }
                Vector3 scale = mParent.LossyScale;
                Vector3 diff = value - mParent.position;
                mLocalPosition = new Vector3(Divide(diff.x, scale.x), Divide(diff.y, scale.y), Divide(diff.z, scale.z));
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        internal Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public IEnumerator GetEnumerator()
        {
            return mChildren.ToArray().GetEnumerator();
        }

        internal Vector3 LossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.LossyScale, localScale); }
        }

        internal void Attach(Transform newParent)
        {
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = newParent;
            if (newParent != null)
            {
                newParent.mChildren.Add(this);
            }
        }

        private static float Divide(float value, float scale)
        {
            return scale == 0f ? value : value / scale;
        }
    }
}
