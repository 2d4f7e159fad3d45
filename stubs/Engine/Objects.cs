// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A destroyed object compares equal to null and converts to false;
// Destroy takes effect at the end of the frame. The world that holds the objects is EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string object_name;
        public virtual string name { get => object_name; set => object_name = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool a_gone = !a, b_gone = !b;
            return a_gone || b_gone ? a_gone && b_gone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// This stub uses plain reference equality, so a destroyed object's Equals(null) is false
        /// while == gives true; Unity's Equals follows the same rule as ==.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => EngineHost.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Instantiate(original, position, rotation);
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.pending_destroy.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool is_prefab;
        internal Func<GameObject> factory;
        bool active_self = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            is_prefab = EngineHost.inert_depth > 0;
            if (!is_prefab) EngineHost.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            active_self = value;
            if (value) EngineHost.AwakeHierarchy(this);
        }

        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (!activeInHierarchy) return found.ToArray();
            foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.game_object = this;
            EngineHost.FillSerializedFields(c);
            components.Add(c);
            if (c is MonoBehaviour mb && !is_prefab) EngineHost.Added(mb);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject game_object;
        public GameObject gameObject => game_object;
        public Transform transform => game_object.transform;
        public override string name { get => game_object.name; set => game_object.name = value; }
        public string tag { get => game_object.tag; set => game_object.tag = value; }
        public T GetComponent<T>() => game_object.GetComponent<T>();
        public Component GetComponent(string type) => game_object.GetComponent(type);
        public T[] GetComponentsInChildren<T>() => game_object.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so turning it off or on runs no code and sends no
        /// OnDisable or OnEnable, as Unity's enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 local_position;
        Quaternion local_rotation = Quaternion.identity;
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parent_transform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 localPosition { get => local_position; set => local_position = value; }
        public Quaternion localRotation { get => local_rotation; set => local_rotation = value; }
        public Vector3 localEulerAngles { get => local_rotation.eulerAngles; set => local_rotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => parent == null ? local_position : parent.TransformPoint(local_position);
            set => local_position = parent == null ? value : parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent == null ? local_rotation : parent.rotation * local_rotation;
            set => local_rotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name && !c.gameObject.destroyed);
        /// <summary>
        /// This enumerates a copy of the child list taken when the loop starts, so reparenting
        /// children inside the loop does not disturb it; Unity's Transform enumerator reads the
        /// live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
