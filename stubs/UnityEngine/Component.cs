// Plain stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (only what the game calls).
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part of a GameObject; its name is the GameObject's name.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return go != null ? go.GetComponent<T>() : default(T);
        }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        internal bool awoken;
        internal bool live;
        internal bool started;

        /// <summary>Switching it on an awake, active object calls OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Host.Refresh(this);
                }
            }
        }
    }

    /// <summary>Base of the game's scripts: Awake, OnEnable, Start, Update and OnDisable are called by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Runs the first step at once; later steps run in Host.RunFrame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Stops the coroutine running this very enumerator instance, if any.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (ReferenceEquals(c.owner, this) && c.routine == routine)
                {
                    c.done = true;
                }
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (!ReferenceEquals(routine, null) && ReferenceEquals(routine.owner, this))
            {
                routine.done = true;
            }
        }

        /// <summary>Stops only routines started by name; there is no StartCoroutine(string), so none.</summary>
        public void StopCoroutine(string methodName)
        {
        }
    }
}
