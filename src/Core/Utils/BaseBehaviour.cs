using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// A behaviour whose messages subclasses override; OnReEnable runs on each enable after the
    /// first.
    /// </summary>
    public class BaseBehaviour : MonoBehaviour
    {
        private bool m_enabledBefore;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnEnable()
        {
            if (m_enabledBefore)
            {
                OnReEnable();
            }
            m_enabledBefore = true;
        }

        protected virtual void OnReEnable()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
