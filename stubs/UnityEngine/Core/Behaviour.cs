// Stand-in for Unity's Behaviour: a component that can be enabled or disabled; it gets the life cycle calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_live;
        internal bool m_started;
        internal bool m_startQueued;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if ((object)m_gameObject != null && !m_destroyed)
                {
                    LifeCycle.Refresh(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && (object)m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }
}
