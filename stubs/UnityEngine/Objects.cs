// Stand-in for the engine's object model: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Set by Destroy and by a scene switch; a destroyed object compares equal to null.</summary>
        internal bool destroyed;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies a game object: same tag and scale, every component copied field by field, with
        /// references into the original pointed at the copy. The copy is awake at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [source] = copy, [source.transform] = copy.transform };
            foreach (Component part in source.components)
                if (!(part is Transform))
                    map[part] = copy.Attach((Component)Activator.CreateInstance(part.GetType()));
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (!(pair.Key is Component part) || part is Transform)
                    continue;
                for (Type type = part.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(part);
                        if (value != null && map.TryGetValue(value, out object mapped))
                            value = mapped;
                        else if (value is Material material)
                            value = new Material { color = material.color };
                        field.SetValue(pair.Value, value);
                    }
            }
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>Removes the object at the end of the frame once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject o in Engine.objects)
                if (o.active && o.GetComponent(type) is Component found)
                    return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        internal Component Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component
        {
            foreach (Component part in components)
                if (part is T found)
                    return found;
            return null;
        }

        /// <summary>Adds a component; outside a scene build it is awake at once.</summary>
        public Component AddComponent(Type type)
        {
            Component part = Attach((Component)Activator.CreateInstance(type));
            if (!Engine.building)
                Engine.Wake(part);
            return part;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Calls the method on every behaviour of the object that has it, enabled or not; a method
        /// without a parameter is called without the value.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);
    }

    public class Component : Object
    {
        /// <summary>Engine bookkeeping; kept here so that Instantiate does not copy it.</summary>
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.guiTexture;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>Switching on calls OnEnable when the object is active.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool switchedOn = value && !isEnabled;
                isEnabled = value;
                if (switchedOn && gameObject.active && this is MonoBehaviour script)
                    Engine.Call(script, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now; null does nothing.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine != null)
                Engine.Run(this, routine);
            return new Coroutine();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    public class WaitForFixedUpdate { }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if ((worldPosition - position).magnitude > 1e-5f)
                rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
            rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }
}
