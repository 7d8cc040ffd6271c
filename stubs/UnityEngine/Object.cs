// Stand-in for the Unity engine (UnityEngine.dll): objects, components and their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of all engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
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
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Clones the whole tree of a GameObject (or of a component's GameObject): components of the
        /// same types, public and [SerializeField] fields copied, and references into the original
        /// tree pointed at the clones. Awake and OnEnable run once the clone is in place.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, clones);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, clones);
                }
            }
            root.transform.SetParent(parent, false);
            root.SetActive(source.activeSelf);
            return (T)clones[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> clones)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActive(false);
            clones[source] = clone;
            clones[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            foreach (Component component in source.Components)
            {
                if (!(component is Transform))
                {
                    clones[component] = clone.Attach(component.GetType());
                }
            }
            foreach (Transform child in source.transform)
            {
                GameObject childClone = CloneTree(child.gameObject, clones);
                childClone.transform.SetParent(clone.transform, false);
                childClone.SetActive(child.gameObject.activeSelf);
            }
            return clone;
        }

        private static void CopyFields(Object source, Object clone, Dictionary<Object, Object> clones)
        {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked NonSerialized are copied too, where Unity leaves them
                    // at their defaults.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        field.SetValue(clone, Remap(field.GetValue(source), clones));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> clones)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object clone;
                return clones.TryGetValue(obj, out clone) ? clone : obj;
            }
            IList list = value as IList;
            if (list == null)
            {
                // Other values, such as instances of Serializable classes, are shared with the
                // original here. Unity gives the clone its own copy.
                return value;
            }
            IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (copy.Count > i)
                {
                    copy[i] = Remap(list[i], clones);
                }
                else
                {
                    copy.Add(Remap(list[i], clones));
                }
            }
            return copy;
        }

        /// <summary>
        /// Destroys at once: OnDestroy runs on the awoken behaviours, then the object reads as null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            // Only GameObjects can be destroyed here: a Component throws InvalidCastException,
            // where Unity removes just that component.
            GameObject gameObject = (GameObject)obj;
            List<GameObject> tree = new List<GameObject>();
            // Unity sends OnDisable before OnDestroy and removes the object at the end of the
            // frame. Here there is no OnDisable, and the tree is gone at once.
            gameObject.CollectTree(tree, true);
            foreach (GameObject member in tree)
            {
                foreach (Component component in member.Components.ToArray())
                {
                    Messages.Send(component, "OnDestroy");
                }
            }
            gameObject.transform.SetParent(null, true);
            foreach (GameObject member in tree)
            {
                member.m_destroyed = true;
                foreach (Component component in member.Components)
                {
                    component.m_destroyed = true;
                }
                GameObject.All.Remove(member);
            }
        }

        /// <summary>
        /// The first component of type T on an active object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in GameObject.All.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.Components)
                    {
                        if (component is T)
                        {
                            return (T)(Object)component;
                        }
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A scene object: a Transform and the components added to it.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        private bool m_activeSelf = true;
        private readonly Transform m_transform;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = (Transform)Attach(typeof(Transform));
            All.Add(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Making an object active in the hierarchy sends Awake (the first time) and OnEnable to the
        /// behaviours in its tree.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            // Deactivating sends no OnDisable here, unlike Unity.
            m_activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Messages.Activate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            Component component = Attach(typeof(T));
            if (activeInHierarchy)
            {
                Messages.Wake(component);
            }
            return (T)component;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in Components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Components of type T on this object and its children; inactive objects are skipped unless
        /// includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<GameObject> tree = new List<GameObject>();
            if (includeInactive || activeInHierarchy)
            {
                CollectTree(tree, includeInactive);
            }
            List<T> found = new List<T>();
            foreach (GameObject gameObject in tree)
            {
                foreach (Component component in gameObject.Components)
                {
                    if (component is T)
                    {
                        found.Add((T)(object)component);
                    }
                }
            }
            return found.ToArray();
        }

        internal void CollectTree(List<GameObject> tree, bool includeInactive)
        {
            tree.Add(this);
            foreach (Transform child in m_transform)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    child.gameObject.CollectTree(tree, includeInactive);
                }
            }
        }
    }

    /// <summary>
    /// Something attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
    }

    /// <summary>
    /// Base of the game's scripts. The engine calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// A data object that lives outside the scene.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No Awake or OnEnable is sent here, unlike Unity's CreateInstance.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    /// <summary>
    /// Finds a script's messages (Awake, Start, Update...) by name on its private and protected
    /// methods up the class chain, and sends them.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        internal static void Send(Component component, string message)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || (message == "OnDestroy" && !behaviour.m_awoken))
            {
                return;
            }
            string key = component.GetType().FullName + "." + message;
            MethodInfo method;
            if (!s_methods.TryGetValue(key, out method))
            {
                for (Type type = component.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[key] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(component, null);
                }
                catch (TargetInvocationException exception)
                {
                    // Unity logs an exception thrown by a message and carries on. Here it reaches
                    // the caller, keeping its original stack trace.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }

        internal static void Activate(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            root.CollectTree(tree, false);
            foreach (GameObject gameObject in tree)
            {
                foreach (Component component in gameObject.Components.ToArray())
                {
                    if (component && gameObject.activeInHierarchy)
                    {
                        Wake(component);
                    }
                }
            }
        }

        internal static void Wake(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (behaviour == null)
            {
                return;
            }
            if (!behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }
    }
}
