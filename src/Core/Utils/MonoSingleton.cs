using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// A manager with one live instance: the one that woke first, else one found in the scene,
    /// else a new object made for it.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T m_instance;

        public static T Instance
        {
            get { return GetTypedInstance<T>(); }
        }

        /// <summary>
        /// The instance as the subclass TSub; a new object gets a TSub.
        /// </summary>
        public static TSub GetTypedInstance<TSub>() where TSub : T
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<TSub>();
                if (m_instance == null)
                {
                    new GameObject(typeof(TSub).Name).AddComponent<TSub>();
                }
            }
            return (TSub)m_instance;
        }

        protected virtual void Awake()
        {
            if (m_instance == null)
            {
                m_instance = (T)this;
            }
            Init();
        }

        protected abstract void Init();

        protected virtual void Update()
        {
        }
    }
}
