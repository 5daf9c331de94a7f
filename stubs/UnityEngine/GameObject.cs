// Stand-in for UnityEngine.GameObject: activation, tags, components, SendMessage and scene look-ups.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal bool m_Placeholder;
        internal bool m_DontDestroy;
        internal int m_BindDepth;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_Asset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset)
                Engine.AddRoot(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag and CompareTag only compares strings, while Unity raises an
        /// error for a tag not defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Asset || m_Destroyed)
                    return false;
                Transform p = m_Transform.m_Parent;
                return ReferenceEquals(p, null) || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, while Unity throws on use of a
            // destroyed object.
            if (m_ActiveSelf == value || m_Destroyed)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        internal Component Find(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return null;
        }

        // On a placeholder, a display component looked up for the first time is added blank.
        internal Component FindOrBlank(Type type)
        {
            Component c = Find(type);
            if (c == null && m_Placeholder && !m_Destroyed && Placeholders.IsBlankOnLookup(type))
                c = Engine.AddComponent(this, type);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)FindOrBlank(typeof(T)); }

        public T GetComponentInChildren<T>()
        {
            Component c = Engine.FindInChildren(this, typeof(T));
            if (c == null && m_Placeholder && Placeholders.IsBlankOnLookup(typeof(T)))
                c = FindOrBlank(typeof(T));
            return (T)(object)c;
        }

        public T GetComponentInParent<T>()
        {
            Component c = Engine.FindInParent(this, typeof(T));
            if (c == null && m_Placeholder && Placeholders.IsBlankOnLookup(typeof(T)))
                c = (ReferenceEquals(m_Transform.m_Parent, null) ? this : m_Transform.m_Parent.m_GameObject).FindOrBlank(typeof(T));
            return (T)(object)c;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Engine.CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T && !c.m_Destroyed)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, value, true, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, null, false, options);
        }

        public static GameObject Find(string name) { return Engine.FindGameObject(name); }

        public static GameObject FindWithTag(string tag) { return Engine.FindWithTag(tag); }
    }
}
