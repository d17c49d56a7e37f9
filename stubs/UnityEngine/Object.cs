// Stand-in for the Unity engine (not rebuilt): Object, GameObject, Component and Transform, with
// Unity's null check for destroyed objects, active and inactive objects, and the scene searches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: each new GameObject adds itself to Engine.objects, components
    /// hang off it, and the null check, scene searches, cloning and destruction all work through
    /// that list and the destroyed flag.
    /// </summary>
    public class Object
    {
        string _name;
        internal bool destroyed;

        public string name
        {
            // Setting name on a component stores it on the component, but the getter reads the
            // GameObject's name, so the new name is never seen; in Unity the setter renames the
            // GameObject.
            get { return this is Component c ? c.gameObject.name : _name; }
            set { _name = value; }
        }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>Active objects only, as in Unity.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObject originals work here: a component passed in throws
            // InvalidCastException, unlike Unity, which clones its object and returns the
            // component copy. Children are not copied, unlike Unity. Components are shallow
            // MemberwiseClone copies, so their reference fields stay shared.
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy._active = source.activeSelf;
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Console.WriteLine("[scene] " + copy.name + " appears at " + position);
            Engine.Refresh(copy);
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.After(null, t, () => Engine.DestroyNow(obj));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy =>
            _active && !destroyed && !Engine.loading && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            if (!Engine.loading) Console.WriteLine("[scene] " + name + (value ? " shown" : " hidden"));
            Engine.Refresh(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object. A text value is turned into the
        /// method's parameter type (a component type names the object that holds it), as a
        /// button's inspector value would be.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in GetComponents<MonoBehaviour>())
            {
                var m = Engine.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                var p = m.GetParameters();
                object arg = value;
                var type = p.Length == 1 ? p[0].ParameterType : null;
                if (value is string s && type != null && type != typeof(string))
                    arg = typeof(Component).IsAssignableFrom(type) ? Find(s)?.components.FirstOrDefault(type.IsInstanceOfType)
                        : type.IsEnum ? Enum.Parse(type, s)
                        : Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
                Engine.Call(b, m, p.Length == 0 ? null : new[] { arg });
            }
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object and its children, active ones only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => Vector3.up;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        /// <summary>Rotation is not modelled by this stand-in.</summary>
        public void LookAt(Vector3 worldPosition) { }
    }
}
