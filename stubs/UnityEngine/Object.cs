// Stand-in for the Unity engine: objects, components, the hierarchy and the script base classes.
// Only what the game's scripts call; the frame loop that drives them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object counts as null, as the scripts expect.</summary>
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o) is not null;

        /// <summary>Clones a GameObject with its children and their components, at the root.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only GameObjects can be cloned in this stub: passing a component throws an invalid
            // cast, whereas Unity clones the component's object and returns the copied component.
            var clone = Clone((GameObject)original, null);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Player.Refresh();
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                var twin = (Component)Activator.CreateInstance(component.GetType());
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Field values are copied as they are, so a reference to an object inside
                        // the cloned hierarchy still points at the original, whereas Unity points
                        // it at the copy.
                        if (!field.IsNotSerialized) field.SetValue(twin, field.GetValue(component));
                    }
                }
                copy.Attach(twin);
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Removes the object at the end of the frame, or after that many seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0) => Player.Destroy(obj, t);

        public static void DestroyObject(Object obj) => Player.Destroy(obj, 0);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Player.objects.Add(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script) Player.scripts.Add(script);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Player.Refresh();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object's components first, then its children's, active objects only.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Player.Refresh();
            return component;
        }

        /// <summary>Calls the named method on every script of this object, as a button's onClick does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) received |= Player.Send(script, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the whole name only; Unity also reads slashes as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Player.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Player.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool live, awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the named method after that many seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Player.now + time));

        public void StartCoroutine(IEnumerator routine) => Player.StartRoutine(this, null, routine);

        public void StartCoroutine(string methodName) =>
            Player.StartRoutine(this, methodName, (IEnumerator)Player.Method(GetType(), methodName).Invoke(this, null));

        public void StopCoroutine(string methodName) => Player.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                var p = position;
                var r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                Player.Refresh();
            }
        }

        internal void SetParent(Transform newParent)
        {
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
        }

        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.parent = null;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation);
    }
}
