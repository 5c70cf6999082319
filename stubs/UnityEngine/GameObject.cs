// Plain stand-in for the Unity engine: GameObject (only what the game calls).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named node with components; its Transform is always the first component.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool keep;
        internal bool isActive = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public int layer { get; set; }
        public bool activeSelf { get { return isActive; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return isActive && !destroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Wakes or puts to sleep this object and its activeSelf children.</summary>
        public void SetActive(bool value)
        {
            if (isActive != value && !destroyed)
            {
                isActive = value;
                Host.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                Host.Refresh(b);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Behaviour)
            {
                Host.behaviours.Add((Behaviour)c);
            }
        }

        /// <summary>The first component assignable to T (a class or an interface), or a real null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }
    }
}
