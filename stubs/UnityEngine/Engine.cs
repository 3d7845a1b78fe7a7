// Stand-in for the Unity engine: the frame loop and the scenes. It keeps Unity's call order
// (Awake when a component is made, Start before its first Update, then FixedUpdate, Update,
// LateUpdate, triggers and OnGUI each frame, OnDisable/OnDestroy when it goes), loads a level
// after the frame that asked for it, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// Where the screen is printed.
        public static TextWriter Out = Console.Out;
        /// Exceptions the scripts threw, as Unity's console would show them.
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; private set; }
        public static string SceneName { get; private set; }
        public static SceneTable Table;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingLevel, pendingButton;
        static bool buttonFired;
        static GameObject guiObject;
        static readonly List<string> typed = new List<string>();
        static int fieldIndex;
        static HashSet<string> labels = new HashSet<string>(), labelsShown = new HashSet<string>();
        static HashSet<string> touching = new HashSet<string>();
        static readonly HashSet<Collider> swung = new HashSet<Collider>();
        static readonly List<Action> posted = new List<Action>();

        /// Runs an answer from outside (an SDK, the phone) at the start of the next frame, as a
        /// message sent from another thread reaches the scripts.
        public static void Post(Action answer) { posted.Add(answer); }

        public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }

        /// Loads the scene table and the first scene.
        public static void Boot(string tablePath, string firstScene)
        {
            Table = new SceneTable(File.ReadAllText(tablePath));
            QuitRequested = false;
            LoadScene(firstScene);
        }

        internal static void RequestLevel(string name) { pendingLevel = name; }
        internal static void Quit() { QuitRequested = true; Print("Application.Quit"); }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            pendingLevel = null;
            SceneName = name;
            Print("Scene: " + name);
            Table.Build(name);
        }

        /// Runs one frame.
        public static void Frame()
        {
            // Each frame advances the clock by the fixed FrameStep times timeScale, not by the
            // real time passed as in Unity. At a timeScale of 0, time stands still.
            Time.deltaTime = Time.FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Action a in posted.ToArray())
            {
                posted.Remove(a);
                try { a(); }
                catch (Exception e) { Errors.Add(e); Print("Exception: " + e.GetType().Name + ": " + e.Message); Console.Error.WriteLine(e); }
            }
            DestroyDue();
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, where Unity runs it on its own fixed
            // step, zero or several times a frame.
            foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (MonoBehaviour b in Live()) if (b.started) Call(b, step);
            // Every pair of colliders under different roots is tested as spheres, with no
            // Rigidbody or isTrigger needed, as Unity would require.
            Triggers();
            fieldIndex = 0;
            // OnGUI runs once a frame here, where Unity calls it once for each GUI event (layout,
            // repaint and input).
            foreach (MonoBehaviour b in Live()) if (b.started) { guiObject = b.gameObject; Call(b, "OnGUI"); }
            guiObject = null;
            labelsShown = labels;
            labels = new HashSet<string>();
            DestroyDue();
            if (pendingLevel != null) LoadScene(pendingLevel);
        }

        static void DestroyDue()
        {
            foreach (Object d in doomed.ToArray()) { doomed.Remove(d); DestroyNow(d); }
        }

        /// Text for the fields OnGUI draws, in the order drawn: the n-th call since EndTyping fills
        /// the n-th field.
        public static void TypeText(string text) { typed.Add(text); Frame(); }
        public static void EndTyping() { typed.Clear(); }
        internal static string TypedText()
        {
            int i = fieldIndex++;
            return i < typed.Count ? typed[i] : null;
        }

        internal static void Label(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (labels.Add(text) && !labelsShown.Contains(text)) Print("Label: " + text);
        }

        /// Presses a GUI.Button drawn with this text (or, with no text, drawn by this object) in the
        /// next frame; true when one took it.
        public static bool PressGuiButton(string name)
        {
            pendingButton = name;
            buttonFired = false;
            Frame();
            pendingButton = null;
            return buttonFired;
        }
        internal static bool GuiButton(string text)
        {
            if (pendingButton == null || buttonFired) return false;
            if (text != pendingButton && !(text == "" && guiObject != null && guiObject.name == pendingButton)) return false;
            buttonFired = true;
            return true;
        }

        public static void Key(KeyCode key)
        {
            Input.keysUp.Add(key);
            Frame();
            Input.keysUp.Clear();
        }

        /// A finger's touch for one frame, at a point in screen pixels.
        public static void Touch(TouchPhase phase, Vector2 position)
        {
            Touch(new Touch { phase = phase, position = position });
        }

        /// The fingers' touches for one frame, touch 0 first.
        public static void Touch(params Touch[] fingers)
        {
            Input.touches.Clear();
            Input.touches.AddRange(fingers);
            Frame();
            Input.touches.Clear();
        }

        public static IEnumerable<T> FindAll<T>() where T : Component
        {
            // Components on inactive objects and disabled components are included; only destroyed
            // ones are left out. Unity's FindObjectsOfType skips inactive objects.
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed).ToList();
        }

        // ---- objects ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            // This is never null: a name with no active match gives a new object flagged
            // madeOnLookup, where Unity's GameObject.Find gives null.
            return new GameObject(name) { madeOnLookup = true };
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => !b.destroyed && b.enabled).ToList();
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<Collider>().Where(c => !c.destroyed && c.enabled).ToList();
        }

        /// An animation played on an object moves the bones below it: the colliders they carry (a
        /// held weapon's) enter again, in the next trigger pass, what they still overlap.
        internal static void Animated(Transform holder)
        {
            foreach (Collider c in Colliders())
                for (Transform t = c.transform.parent; t != null; t = t.parent)
                    if (t == holder) swung.Add(c);
        }

        /// Colliders are spheres; two that come to overlap send OnTriggerEnter to each other.
        static void Triggers()
        {
            List<Collider> all = Colliders().ToList();
            HashSet<string> now = new HashSet<string>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    string key = a.GetHashCode() + "/" + b.GetHashCode();
                    now.Add(key);
                    if (touching.Contains(key) && !swung.Contains(a) && !swung.Contains(b)) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            touching = now;
            swung.Clear();
        }

        internal static Type TypeByName(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            try { Assembly.Load("Assembly-CSharp"); } catch (IOException) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            return types[name] = t;
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            // Awake, and OnEnable after it, run here even when the object is inactive, where Unity
            // holds them back until the object becomes active.
            Call(b, "Awake");
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        static void Call(MonoBehaviour b, string name) { Message(b, name, null); }

        /// Calls a script's method as Unity's messages do; false when it has none.
        internal static bool Message(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Errors.Add(inner);
                Print("Exception in " + c.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message);
                Console.Error.WriteLine(inner);
            }
            return true;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Destroying a Transform destroys its whole object here, where Unity refuses and
                // logs an error instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Gone(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Gone(c);
            go.destroyed = true;
            go.transform.SetParentLocal(null);
            objects.Remove(go);
        }

        static void Gone(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken)
            {
                if (b.enabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- cloning ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, map, source.name + "(Clone)");
            foreach (KeyValuePair<object, object> kv in map.ToArray())
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            foreach (object o in map.Values.ToArray()) if (o is Component) Awaken((Component)o);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, string name)
        {
            GameObject go = new GameObject(name) { tag = source.tag };
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : (Component)c.ShallowCopy();
                copy.destroyed = false;
                go.AddComponentInternal(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map, child.gameObject.name).transform.SetParentLocal(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (!(from is MonoBehaviour)) return;
            foreach (FieldInfo f in SceneTable.SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            ((MonoBehaviour)to).enabled = ((MonoBehaviour)from).enabled;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Array a = v as Array;
            if (a != null)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            Type t = v.GetType();
            if (t.IsClass && t.IsSerializable && !(v is Object) && t != typeof(string) && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t);
                foreach (FieldInfo f in SceneTable.SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        internal static void FillSerialized(Component c) { SceneTable.Fill(c, 0); }
    }
}
