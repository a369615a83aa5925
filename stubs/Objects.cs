// Stand-in for the UnityEngine object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): scene membership, prefabs, Instantiate, Destroy with Unity's null
// semantics and the transform hierarchy. Only what the scripts, the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !(o == null); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Copies a GameObject with its children and components into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awaken(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components)
                if (!(component is Transform))
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(source);
                    Object reference = value as Object;
                    if (reference != null && map.ContainsKey(reference)) value = map[reference];
                    field.SetValue(copy, value);
                }
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Takes effect at the end of the frame, or after the seconds given.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
        public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inScene
        {
            get { return !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene); }
        }

        /// <summary>In the scene and active: what gets messages, is found and takes part in physics.</summary>
        internal bool live { get { return inScene && activeInHierarchy; } }

        public void SetActive(bool value) { active = value; }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component) && !component.destroyed) return component;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Attach(new T());
            if (!Host.building && inScene) Host.Awaken(this);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        /// <summary>The active scene object of that name; prefabs are never found.</summary>
        public static GameObject Find(string name) { return Host.objects.Find(o => o.name == name && o.live); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.FindAll(o => o.tag == tag && o.live).ToArray(); }
        public static GameObject FindWithTag(string tag) { return Host.objects.Find(o => o.tag == tag && o.live); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Collider collider { get { return owner.collider; } }
        public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
        public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public Component GetComponent(string type)
        {
            foreach (Component component in owner.components)
                if (component.GetType().Name == type && !component.destroyed) return component;
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield now, then one step a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.coroutines.Add(new Coroutine(this, routine));
            return null;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly int frame = Host.frameCount;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
                rotation = worldRotation;
                position = worldPosition;
            }
        }

        internal Transform root { get { return _parent == null ? this : _parent.root; } }

        internal Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position), scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z) { position = position + TransformDirection(new Vector3(x, y, z)); }

        /// <summary>Turns forward towards the target, keeping up as near world up as it can.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = (target.position - position).normalized;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Asin(Mathf.Clamp(d.y, -1, 1)) * 180 / Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        /// <summary>The descendant reached by child names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string name in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                    if (child.name == name && !child.destroyed) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
