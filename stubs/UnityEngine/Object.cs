// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Only the members the game's scripts call. Objects live in Engine's scene list; Unity's "fake
// null" is kept: a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override string ToString() { return name; }
        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool madeOnLookup, template;
        bool _active = true;

        public string tag = "Untagged";

        public GameObject(string name) { Init(name, true); }
        internal GameObject(string name, bool register) { Init(name, register); }

        void Init(string n, bool register)
        {
            name = n;
            AddComponentInternal(new Transform());
            if (register) Engine.Register(this);
            else template = true;
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        internal bool active { get { return _active; } set { _active = value; } }
        internal bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name) { return Engine.Find(name); }

        internal Component AddComponentInternal(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == null) return null;
            Component c = (Component)Activator.CreateInstance(type);
            AddComponentInternal(c);
            if (!template) Engine.Awaken(c);
            return c;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// Where no live component has that class name, Unity returns null, but this stub may add
        /// one through MakeOnLookup and return it. The same holds for GetComponent(Type) and for
        /// shortcut properties such as collider and audio.
        /// </summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return MakeOnLookup(Engine.TypeByName(type));
        }
        public Component GetComponent(Type type) { return Find(type) ?? MakeOnLookup(type); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// What the absent scene file held is made on first use: an engine component on any object;
        /// a script on an object that was itself made on lookup.
        Component MakeOnLookup(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (!madeOnLookup && type.Assembly != typeof(Object).Assembly) return null;
            Component c = AddComponent(type);
            Engine.FillSerialized(c);
            return c;
        }

        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Engine.Message(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Transform transform { get { return gameObject.transform; } }

        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public GUIText guiText { get { return gameObject.guiText; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                // OnEnable or OnDisable is sent whenever the flag changes on an object that is not
                // a template, even while the GameObject is inactive. Unity calls them only while
                // the object is active in the hierarchy.
                if (this is MonoBehaviour && !gameObject.template) Engine.Message(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>
        /// This goes through Debug.Log, which here drops a message equal to the one logged just
        /// before it. Unity logs every call.
        /// </summary>
        public static void print(object message) { Debug.Log(message); }
    }
}
