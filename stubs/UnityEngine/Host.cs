// Plain stand-in for the Unity engine: Host, the stand-in's host interface (not a Unity API): scenes, frames, prefabs, lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine: scene builders, 0.02 s frames, prefabs, and the calls of Awake, OnEnable, Start,
    /// Update and OnDisable (found by name). Their exceptions are logged with Debug.LogError and the frame goes on.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Only these five messages are ever called, so OnDestroy, LateUpdate, FixedUpdate and the
        /// other messages Unity sends never run here.
        /// </summary>
        static readonly string[] Names = { "Awake", "OnEnable", "Start", "Update", "OnDisable" };
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Live GameObjects, prefabs included, in creation order.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static int building;
        static readonly List<Tuple<int, string, Action>> scenes = new List<Tuple<int, string, Action>>();
        static readonly List<Tuple<object, LoadSceneMode>> loads = new List<Tuple<object, LoadSceneMode>>();
        static readonly Dictionary<Type, MethodInfo[]> methods = new Dictionary<Type, MethodInfo[]>();

        /// <summary>True after Application.Quit.</summary>
        public static bool QuitRequested { get; private set; }

        internal static void Quit()
        {
            QuitRequested = true;
        }

        /// <summary>A snapshot of every live scene object, active or not, in creation order; never prefabs.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(g => !g.isPrefab).ToList(); }
        }

        /// <summary>Registers the builder of a scene; nothing it creates wakes until it returns.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => s.Item1 == buildIndex);
            scenes.Add(Tuple.Create(buildIndex, name, build));
        }

        internal static void QueueLoad(object scene, LoadSceneMode mode)
        {
            loads.Add(Tuple.Create(scene, mode));
        }

        /// <summary>
        /// Marks root and its children as assets that never wake, that loads never destroy and that Find and
        /// SceneObjects never see. Build them in a scene builder or while inactive, or their Awake has already run.
        /// </summary>
        public static GameObject MakePrefab(GameObject root)
        {
            Tree(root).ForEach(g => g.isPrefab = true);
            Refresh(root);
            return root;
        }

        /// <summary>One frame: queued scene loads, time, pending Starts, Update, then coroutines.</summary>
        public static void RunFrame()
        {
            frame++;
            var pending = loads.ToList();
            loads.Clear();
            pending.ForEach(l => Load(l.Item1, l.Item2));
            // Time moves by the same fixed step every frame, unlike Unity, where frame time
            // varies.
            Time.Advance();
            // Starts repeat until a pass starts nothing new, so a behaviour that goes live during
            // another's Start also gets its Start in this frame, before any Update.
            for (bool any = true; any;)
            {
                any = false;
                foreach (Behaviour b in behaviours.ToList())
                {
                    if (b.live && !b.started)
                    {
                        b.started = any = true;
                        var routine = Call(b, 2) as IEnumerator;
                        if (routine != null && b is MonoBehaviour)
                        {
                            ((MonoBehaviour)b).StartCoroutine(routine);
                        }
                    }
                }
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.live && b.started)
                {
                    Call(b, 3);
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                // A coroutine never steps twice in the frame it was started or last stepped in,
                // and a wait ends once exact time is within 1e-5 of its deadline:
                // WaitForSeconds(0.1f) yielded at time 1.0 resumes five frames later, at 1.1.
                if (!c.done && c.frame < frame && (c.until < 0 || Time.exactTime >= c.until - 1e-5))
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Runs round(seconds / 0.02) frames, even while timeScale is 0.</summary>
        public static void Run(float seconds)
        {
            // Run(1f) runs 50 frames; a span under half a step runs none.
            for (int i = (int)Math.Round(seconds / Time.Step); i > 0; i--)
            {
                RunFrame();
            }
        }

        /// <summary>For tests: destroys everything, forgets prefabs, scenes, loads and coroutines; time starts again.</summary>
        public static void Reset()
        {
            loads.Clear();
            scenes.Clear();
            Roots().ForEach(DestroyTree);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            frame = building = 0;
            Time.Reset();
            QuitRequested = false;
        }

        static List<GameObject> Roots()
        {
            return objects.Where(g => g.transform.parent == null).ToList();
        }

        static void Load(object key, LoadSceneMode mode)
        {
            var scene = scenes.Find(s => key is int ? s.Item1 == (int)key : s.Item2 == (string)key);
            if (scene == null)
            {
                Debug.LogError("Scene '" + key + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                Roots().FindAll(g => !g.destroyed && !g.isPrefab && !g.keep).ForEach(DestroyTree);
            }
            building++;
            try
            {
                scene.Item3();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            finally
            {
                building--;
            }
            // Awake and OnEnable of everything the builder made run only here, after it returns,
            // because Refresh held them back while building was above zero.
            Roots().ForEach(Refresh);
        }

        static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            }
            return list;
        }

        /// <summary>Brings the lifecycle of the object's behaviours, then its children's, up to date.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                Refresh(b);
            }
            foreach (Transform t in go.transform.children.ToList())
            {
                Refresh(t.gameObject);
            }
        }

        /// <summary>Awake once, then OnEnable/OnDisable as the behaviour starts or stops being active and enabled.</summary>
        internal static void Refresh(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (go == null)
            {
                return;
            }
            bool on = !b.destroyed && !go.isPrefab && go.activeInHierarchy;
            if (!on)
            {
                StopCoroutines(b);
            }
            else if (building > 0)
            {
                return;
            }
            else if (!b.awoken)
            {
                b.awoken = true;
                Call(b, 0);
                // Awake may deactivate or destroy its own object, so activity is checked again
                // before OnEnable.
                on = !b.destroyed && go.activeInHierarchy;
            }
            if (on && b.isEnabled && !b.live)
            {
                b.live = true;
                Call(b, 1);
            }
            else if (!on || !b.isEnabled)
            {
                Disable(b);
            }
        }

        static void Disable(Behaviour b)
        {
            if (b != null && b.live)
            {
                b.live = false;
                Call(b, 4);
            }
        }

        static void StopCoroutines(Behaviour b)
        {
            coroutines.FindAll(c => ReferenceEquals(c.owner, b)).ForEach(c => c.done = true);
        }

        internal static void DestroyTree(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            tree.SelectMany(g => g.components.OfType<Behaviour>()).ToList().ForEach(Disable);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    coroutines.FindAll(r => ReferenceEquals(r.owner, c)).ForEach(r => r.done = true);
                }
            }
            if (root.transform.parent != null)
            {
                root.transform.parent.children.Remove(root.transform);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            Disable(c as Behaviour);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            coroutines.FindAll(r => ReferenceEquals(r.owner, c)).ForEach(r => r.done = true);
        }

        static object Call(Behaviour b, int which)
        {
            MethodInfo[] found;
            Type type = b.GetType();
            if (!methods.TryGetValue(type, out found))
            {
                methods[type] = found = new MethodInfo[Names.Length];
                for (int i = 0; i < Names.Length; i++)
                {
                    // The walk stops at Behaviour, so the most derived parameterless declaration
                    // wins and nothing on the engine's own base classes is found.
                    for (Type t = type; found[i] == null && t != typeof(Behaviour); t = t.BaseType)
                    {
                        found[i] = t.GetMethod(Names[i], Declared, null, Type.EmptyTypes, null);
                    }
                }
            }
            try
            {
                return found[which] != null ? found[which].Invoke(b, null) : null;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        /// <summary>Copies source with its children as a live scene object that wakes (outside a build) if active.</summary>
        internal static void Copy(GameObject source, Vector3? position, Quaternion rotation, Dictionary<Object, Object> map)
        {
            GameObject root;
            building++;
            try
            {
                root = CopyTree(source, map);
                root.name = source.name + "(Clone)";
                root.transform.position = position ?? source.transform.position;
                root.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
                foreach (var pair in map)
                {
                    var c = pair.Key as Component;
                    for (Type t = c == null || c is Transform ? typeof(Component) : c.GetType();
                        t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        CopyFields(t, c, pair.Value, map, 0);
                    }
                    if (c is Behaviour)
                    {
                        ((Behaviour)pair.Value).isEnabled = ((Behaviour)c).isEnabled;
                    }
                }
            }
            finally
            {
                building--;
            }
            Refresh(root);
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, isActive = source.isActive };
            Transform s = source.transform, d = copy.transform;
            map[source] = copy;
            map[s] = d;
            d.localPosition = s.localPosition;
            d.localRotation = s.localRotation;
            d.localScale = s.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in s.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(d, false);
            }
            return copy;
        }

        /// <summary>Unity's serializer rule: fields that are public or [SerializeField], not readonly or [NonSerialized].</summary>
        static void CopyFields(Type type, object source, object copy, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in type.GetFields(Declared))
            {
                object value;
                if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    && Serialized(f.FieldType) && TryCopy(f.GetValue(source), map, depth, out value))
                {
                    f.SetValue(copy, value);
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Plain(t.GetElementType());
            }
            bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            return Plain(list ? t.GetGenericArguments()[0] : t);
        }

        /// <summary>Primitives, strings, enums, structs, engine objects and [Serializable] classes not from .NET.</summary>
        static bool Plain(Type t)
        {
            // Any value type passes here, while Unity's serializer skips custom structs that lack
            // [Serializable], so such fields are copied here but not by Unity.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || ((t.Attributes & TypeAttributes.Serializable) != 0 && t.IsClass && !t.IsAbstract
                    && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        }

        /// <summary>References into the copied hierarchy point at the copy; lists, arrays and plain classes are copied.</summary>
        static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            Object o = value as Object;
            Type t = value == null ? null : value.GetType();
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                copy = map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            // A null plain-class field stays null here, where Unity's serializer would give it a
            // new empty instance.
            if (t == null || t.IsValueType || value is string)
            {
                return true;
            }
            // Past ten levels of nesting the field is not set and keeps what the new object's
            // constructor gave it.
            if (depth > 10)
            {
                return false;
            }
            var source = value as IList;
            if (source != null)
            {
                // The list is made with its runtime type's parameterless constructor, and each
                // item is copied one level deeper; an item that can't be copied goes in as the
                // same reference.
                var list = t.IsArray ? Array.CreateInstance(t.GetElementType(), source.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < source.Count; i++)
                {
                    object item;
                    TryCopy(source[i], map, depth + 1, out item);
                    if (t.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                copy = list;
                return true;
            }
            try
            {
                copy = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return false;
            }
            for (Type b = t; b != typeof(object); b = b.BaseType)
            {
                CopyFields(b, value, copy, map, depth + 1);
            }
            return true;
        }
    }
}
