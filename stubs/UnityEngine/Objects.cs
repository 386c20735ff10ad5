// Stand-in for the Unity engine: objects, components and their messages, written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        public string name { get; set; }

        /// <summary>
        /// Destroys a component, or a GameObject with its children and components, at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    Destroy(child.gameObject);
                }
                go.transform.parent = null;
                foreach (Component component in go.m_components.ToArray())
                {
                    Destroy(component);
                }
                GameObject.s_scene.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component.IsEnabled)
                {
                    component.Send("OnDisable");
                }
                // OnDestroy goes to every component here, even one that never got Awake; Unity
                // sends it only on objects that were once active.
                component.Send("OnDestroy");
                component.gameObject.m_components.Remove(component);
            }
            // The object equals null from here on; Unity delays the actual destruction until after
            // the current frame's Update loop.
            obj.m_destroyed = true;
        }

        /// <summary>
        /// A destroyed object equals null, as the engine's objects do.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.m_destroyed;
            bool bIsNull = b is null || b.m_destroyed;
            return aIsNull || bIsNull ? aIsNull == bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_activeSelf;
        public Transform transform => (Transform)m_components[0];

        public GameObject(string name)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
            s_scene.Add(this);
        }

        /// <summary>
        /// Creates T even through a non-public constructor; a RectTransform replaces the Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.m_gameObject = this;
            if (component is Transform replacement)
            {
                Transform old = transform;
                replacement.position = old.position;
                replacement.rotation = old.rotation;
                replacement.localScale = old.localScale;
                replacement.parent = old.parent;
                old.parent = null;
                foreach (Transform child in old)
                {
                    child.parent = replacement;
                }
                m_components[0] = replacement;
            }
            else
            {
                m_components.Add(component);
            }
            if (m_activeSelf)
            {
                component.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Looks at this object, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null && child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            // Only this object's components are told; Unity also deactivates the object's children
            // in the hierarchy, which this stub does not.
            m_activeSelf = value;
            foreach (Component component in m_components.ToArray())
            {
                if (value)
                {
                    component.Activate();
                }
                else if (component is Behaviour behaviour && behaviour.enabled)
                {
                    component.Send("OnDisable");
                }
            }
        }

        public static GameObject Find(string name)
        {
            return s_scene.FirstOrDefault(go => go.activeSelf && go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return s_scene.Where(go => go.activeSelf && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        private bool m_awake;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }

        /// <summary>
        /// Live, on an active object and, for a Behaviour, enabled: what receives the frame's messages.
        /// </summary>
        internal bool IsEnabled => this != null && m_awake && m_gameObject.activeSelf && (!(this is Behaviour behaviour) || behaviour.enabled);

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        /// <summary>
        /// Awake on the first activation, then OnEnable when enabled.
        /// </summary>
        internal void Activate()
        {
            if (!m_awake)
            {
                m_awake = true;
                Send("Awake");
            }
            if (IsEnabled)
            {
                Send("OnEnable");
            }
        }

        /// <summary>
        /// Calls a message method, public or private, of the most derived type that declares it.
        /// </summary>
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                bool wasEnabled = IsEnabled;
                m_enabled = value;
                if (wasEnabled != IsEnabled)
                {
                    Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<(IEnumerator routine, int frame)> m_coroutines = new List<(IEnumerator routine, int frame)>();
        internal bool m_started;

        /// <summary>
        /// Runs the routine to its first yield now; the frames after this one resume it once each.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never read, so WaitForSeconds or any other instruction waits
            // one frame, unlike Unity; this also returns nothing, where Unity returns a Coroutine.
            if (routine.MoveNext())
            {
                m_coroutines.Add((routine, Time.frameCount));
            }
        }

        internal void ResumeCoroutines()
        {
            foreach ((IEnumerator routine, int frame) coroutine in m_coroutines.ToArray())
            {
                // A disabled or inactive component's routines pause and resume once it is enabled;
                // Unity keeps them running through enabled = false and ends them when the object
                // is deactivated.
                if (coroutine.frame < Time.frameCount && IsEnabled && !coroutine.routine.MoveNext())
                {
                    m_coroutines.Remove(coroutine);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
