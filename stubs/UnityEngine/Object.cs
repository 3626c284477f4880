// Stands in for the Unity engine: objects, components, transforms and behaviours, as the scripts call them.
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // False for null and for an object that Destroy has removed, as in the engine.
        public static implicit operator bool(Object o) => o is not null && o.alive;
        internal virtual bool alive => !destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static Object[] FindObjectsOfType(System.Type type) =>
            Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        // Copies the original's components with their field values, at the given world position.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            // Unity copies the whole hierarchy, remaps references inside it and runs Awake at
            // once. This stub copies only the object's own components after its Transform, as
            // shallow field copies, and leaves Awake and Start to the end of the frame.
            foreach (var component in original.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation.value;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool kept;
        internal readonly List<Component> components = new();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Unity's Find skips inactive objects and also accepts a hierarchy path. This stub matches
        /// only an exact name and returns the first live match in creation order.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        // The newest that carries the tag: the engine promises no order.
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().LastOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.calls.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + Engine.Ms(time), repeat = Engine.Ms(repeatRate), order = Engine.order++ });

        public void CancelInvoke() => Engine.calls.RemoveAll(c => c.target == this);
    }

    // A child follows its parent's position and rotation.
    public class Transform : Component
    {
        Transform up;
        Vector3 local;
        Numerics.Quaternion localRotation = Numerics.Quaternion.Identity;
        internal readonly List<Transform> children = new();

        public Vector3 position
        {
            get => up == null ? local : up.position + new Vector3(Numerics.Vector3.Transform(local.value, up.rotation));
            set => local = up == null ? value : new Vector3(Numerics.Vector3.Transform((value - up.position).value, Numerics.Quaternion.Inverse(up.rotation)));
        }

        internal Numerics.Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Numerics.Quaternion.Inverse(up.rotation) * value;
        }

        // Keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set
            {
                var (p, r) = (position, rotation);
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation *= Numerics.Quaternion.CreateFromYawPitchRoll(yAngle * Deg, xAngle * Deg, zAngle * Deg);

        const float Deg = System.MathF.PI / 180;

        public void DetachChildren()
        {
            foreach (var child in children.ToList()) child.parent = null;
        }

        public Transform GetChild(int index) => children[index];
    }
}
