// Plain stand-in for the Unity engine: Object (only what the game calls).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Copies a GameObject (or a component's GameObject) with its children, as Unity's serializer does.</summary>
        public static Object Instantiate(Object original)
        {
            return Clone(original, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, Quaternion.identity);
        }

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (IsNull(original))
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                // Anything that is neither a GameObject nor a component is only shallow-copied
                // here with MemberwiseClone, so its reference fields are shared with the original;
                // Unity copies serialized fields through its serializer.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            Host.Copy(source, position, rotation, map);
            return map[original];
        }

        /// <summary>Immediate here: the object compares equal to null right after.</summary>
        public static void Destroy(Object obj)
        {
            // Unity waits until after the current Update loop before it destroys anything, so code
            // that uses the object later in the same frame behaves differently here.
            if (IsNull(obj))
            {
                return;
            }
            Component c = obj as Component;
            if (obj is GameObject)
            {
                Host.DestroyTree((GameObject)obj);
            }
            else if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (c != null && c.gameObject != null)
            {
                Host.DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>Keeps the root of the object's GameObject through Single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            if (!IsNull(go))
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        /// <summary>First component of type T on a live scene object active in hierarchy, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
            {
                if (!go.isPrefab && go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
