// Stand-in for the Unity engine: GameObject, its components and its active state.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's parts in a list that starts with its transform. It tells Engine when an
    /// object is made, when its activity changes and when it gains a part while active, so Engine
    /// can drive the frame calls. The lookups skip any part whose IsAlive is false. Activity in the
    /// hierarchy follows parents up to a root, and that root counts as active only when it is not
    /// marked as a prefab.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal bool keepOnLoad;
        private Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, unlike Unity, where a new GameObject gets a
            // plain Transform.
            ownTransform = new RectTransform();
            ownTransform.go = this;
            components.Add(ownTransform);
            Engine.Created(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                {
                    return false;
                }
                Transform parent = ownTransform.parent;
                return parent == null ? !isPrefab : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            // A class marked DisallowMultipleComponent can be added a second time in this stub,
            // unlike Unity, which refuses the second copy.
            Component component = (Component)Activator.CreateInstance(type, true);
            component.go = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T && component.IsAlive)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && component.IsAlive)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T && component.IsAlive)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject obj, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !obj.activeInHierarchy)
            {
                return;
            }
            found.AddRange(obj.GetComponents<T>());
            foreach (Transform child in obj.transform.children.ToArray())
            {
                CollectInChildren(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>
        /// Finds an active object of the scene by name, or by a path such as "a/b".
        /// </summary>
        public static GameObject Find(string name)
        {
            string first = name.Split('/')[0];
            foreach (GameObject root in Engine.Roots())
            {
                GameObject found = FindActive(root, first);
                if (found != null)
                {
                    if (first == name)
                    {
                        return found;
                    }
                    Transform rest = found.transform.Find(name.Substring(first.Length + 1));
                    if (rest != null && rest.gameObject.activeInHierarchy)
                    {
                        return rest.gameObject;
                    }
                }
            }
            return null;
        }

        private static GameObject FindActive(GameObject obj, string name)
        {
            if (!obj.activeInHierarchy)
            {
                return null;
            }
            if (obj.name == name)
            {
                return obj;
            }
            foreach (Transform child in obj.transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        internal override bool IsAlive
        {
            get { return !destroyed && go != null && !go.destroyed; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Runs once a frame while the object is active; parts such as Animation advance here.
        /// </summary>
        internal virtual void Tick()
        {
        }

        /// <summary>
        /// Runs when a part that is not a MonoBehaviour becomes active, as Awake and OnEnable do.
        /// </summary>
        internal virtual void Activated()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && IsAlive && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
