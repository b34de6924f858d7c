// A plain stand-in for the Unity engine, not Unity: objects, components, messages, Invoke and
// coroutines, just as far as the game's scripts use them. Engine (at the end) is the host's driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u && this == u;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            // Only a GameObject waits here, until the end of Engine.Step; a component is removed
            // at once, with OnDisable called. Unity delays the destruction of any object until
            // after the current update loop.
            if (obj is GameObject go) Engine.toDestroy.Add(go);
            else if (obj is Component c) c.DestroyNow();
        }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// in this stub. Unity instead clones the component's whole GameObject and returns the
        /// copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = (GameObject)(Object)original;
            return (T)(Object)Engine.Copy(go, go.transform.position);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, while Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, position);
        }

        /// <summary>
        /// The target is cast to GameObject, so a component argument throws here, while Unity
        /// accepts a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeSelf; set => SetActive(value); }

        internal bool activeInHierarchy => !destroyed && activeSelf &&
            (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);

        internal Component Add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t && components.Count > 0) { t.Take(transform); components[0] = t; }
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Each(this, b => { b.coroutines.Clear(); if (b.enabled) b.Call("OnDisable"); });
            activeSelf = value;
            if (value && activeInHierarchy) Engine.Wake(this, true);
        }

        /// <summary>
        /// When no script has the method, nothing happens here, whereas Unity by default logs an
        /// error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value == null ? null : new[] { value });
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return owner.Add(c);
        }

        internal void DestroyNow()
        {
            if (this is MonoBehaviour b && awoken && b.enabled && gameObject.activeInHierarchy) b.Call("OnDisable");
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b && awoken && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal List<Routine> coroutines = new List<Routine>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        // Calls a message by name if the script has it; an exception is logged and the frame goes on.
        internal object Call(string message, object[] args = null)
        {
            var m = Method(GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
        }

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.coroutines = new List<Routine>();
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            if (Method(GetType(), methodName) == null)
                Debug.Log("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else Engine.invoked.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

        /// <summary>
        /// The routine starts here even on an inactive object, while Unity refuses to start a
        /// coroutine there and logs an error.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine != null) Engine.Advance(this, new Routine { it = routine });
        }
    }

    internal class Routine
    {
        internal IEnumerator it;
        internal int frame;
        internal float since;

        /// <summary>
        /// Any yielded value other than the two waits counts as one frame here, whereas Unity, for
        /// example, waits for a yielded nested coroutine to finish.
        /// </summary>
        internal bool Due() => Engine.frame > frame && (it.Current is WaitForSeconds w ? Time.time - since >= w.seconds - 1e-5f
            : it.Current is WaitForSecondsRealtime r ? Time.unscaledTime - since >= r.seconds - 1e-5f : true);
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Only the parent's position is added; unlike in Unity, the parent's scale and rotation do
        /// not affect a child's world position.
        /// </summary>
        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }

        public Transform parent { get => parentField; set => SetParent(value, true); }
        internal Transform root => parentField == null ? this : parentField.root;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            parentField?.children.Remove(this);
            parentField = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);

        internal void Take(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            children = old.children;
            foreach (var c in children) c.parentField = this;
            parentField = old.parentField;
            if (parentField != null) parentField.children[parentField.children.IndexOf(old)] = this;
        }

        internal override Component CopyTo(GameObject owner)
        {
            var t = (Transform)MemberwiseClone();
            t.parentField = null;
            t.children = new List<Transform>();
            return owner.Add(t);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This stub takes anchoredPosition as the local x and y, while Unity measures it from the
        /// anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's driver, not Unity API: builds nothing itself, only plays frames.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due)> invoked = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<GameObject> toDestroy = new HashSet<GameObject>();
        internal static int frame;
        static float fixedTime;

        /// <summary>The last text that GUI.Label drew.</summary>
        public static string Label;
        /// <summary>What was reported through Social: "board:score" and "achievement:percent".</summary>
        public static List<string> Reported = new List<string>();

        /// <summary>A GameObject that is an asset: outside the scene, only copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isAsset = true };

        /// <summary>Closes the scene (its scripts get OnDisable) and starts an empty one with a fresh clock.</summary>
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.isAsset).ToList()) DestroyNow(o);
            objects = new List<GameObject>();
            invoked.Clear();
            toDestroy.Clear();
            Physics2D.Reset();
            Social.Reset();
            SceneManagement.SceneManager.active = default;
            Reported.Clear();
            Label = null;
            frame = 0;
            fixedTime = Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
        }

        /// <summary>Plays one frame of the given length.</summary>
        public static void Step(float seconds)
        {
            frame++;
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy) Wake(o, false);
            foreach (var b in Scripts())
                if (!b.started) { b.started = true; b.Call("Start"); }
            float dt = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += dt;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Send("Update");
            Send("LateUpdate");
            foreach (var i in invoked.Where(i => i.due <= Time.time).ToList())
            {
                invoked.Remove(i);
                if (!i.target.destroyed) i.target.Call(i.method);
            }
            // Coroutines resume here after LateUpdate and the Invoke calls, while Unity resumes
            // yield null and WaitForSeconds after Update and before LateUpdate.
            foreach (var b in Scripts()) RunCoroutines(b);
            Send("OnGUI");
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        static void Send(string message)
        {
            foreach (var b in Scripts())
                if (b.started) b.Call(message);
        }

        static void RunCoroutines(MonoBehaviour b)
        {
            foreach (var c in b.coroutines.ToList())
                if (c.Due() && b.coroutines.Remove(c)) Advance(b, c);
        }

        // Runs a coroutine to its next yield and keeps it until then; an exception ends it.
        internal static void Advance(MonoBehaviour owner, Routine c)
        {
            try { if (!c.it.MoveNext()) return; }
            catch (Exception e) { Console.WriteLine(e); return; }
            c.frame = frame;
            c.since = c.it.Current is WaitForSecondsRealtime ? Time.unscaledTime : Time.time;
            owner.coroutines.Add(c);
        }

        internal static void Each(GameObject o, Action<MonoBehaviour> action)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed) action(b);
            foreach (var child in o.transform.children.ToList())
                if (child.gameObject.activeSelf) Each(child.gameObject, action);
        }

        // Awake (once) then OnEnable, component by component; with children, for an object
        // activated or copied, else only the components not yet woken.
        internal static void Wake(GameObject o, bool children)
        {
            foreach (var c in o.components.ToList())
            {
                bool first = !c.awoken;
                c.awoken = true;
                if (c is MonoBehaviour b && (first || children))
                {
                    if (first) b.Call("Awake");
                    if (b.enabled && !b.destroyed) b.Call("OnEnable");
                }
            }
            if (children)
                foreach (var child in o.transform.children.ToList())
                    if (child.gameObject.activeSelf) Wake(child.gameObject, true);
        }

        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            var copy = Clone(original, null);
            copy.transform.position = position;
            if (copy.activeSelf) Wake(copy, true);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (var c in original.components) c.CopyTo(copy);
            copy.transform.SetParent(parent, false);
            if (!original.activeSelf) copy.SetActive(false);
            foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        static void DestroyNow(GameObject o)
        {
            if (o.destroyed) return;
            if (o.activeInHierarchy) Each(o, b => { if (b.enabled) b.Call("OnDisable"); });
            o.transform.parentField?.children.Remove(o.transform);
            Remove(o);
        }

        static void Remove(GameObject o)
        {
            foreach (var child in o.transform.children) Remove(child.gameObject);
            foreach (var c in o.components) c.destroyed = true;
            o.destroyed = true;
            objects.Remove(o);
        }

        internal static void LoadScene()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.isAsset).ToList())
                toDestroy.Add(o);
        }
    }
}
