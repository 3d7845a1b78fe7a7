// Stand-in for the Unity engine: what the absent scene and prefab files held, read from the scene
// table (src/scenes.json). Per scene: the objects that carry scripts from the start, with the
// inspector values the code reads. An object is {"Component": {field: value}, ...} with the
// optional keys "children", "tag", "active" and "position"; a string in its place names an entry
// of "shared". A GameObject or component field takes the name of an object in the scene or of a
// "prefabs" entry; an asset field (texture, clip, font) takes any name and gets a blank asset.
// Serialized fields the table leaves out get what Unity's serializer gives them: "" for strings,
// empty arrays, new serializable objects, blank assets, and a blank prefab for a *prefab* field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public class SceneTable
    {
        readonly JsonData root;
        readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        Dictionary<string, GameObject> sceneObjects = new Dictionary<string, GameObject>();

        public SceneTable(string json)
        {
            JsonReader reader = new JsonReader(json) { AllowComments = true };
            root = JsonMapper.ToObject(reader);
        }

        static JsonData Get(JsonData d, string key)
        {
            return d != null && d.IsObject && d.ContainsKey(key) ? d[key] : null;
        }

        public bool HasScene(string name) { return Get(Get(root, "scenes"), name) != null; }

        internal void Build(string scene)
        {
            JsonData spec = Get(Get(root, "scenes"), scene);
            if (spec == null) { Engine.Print("Scene " + scene + " is not in the scene table"); return; }
            sceneObjects = new Dictionary<string, GameObject>();
            List<KeyValuePair<Component, JsonData>> made = new List<KeyValuePair<Component, JsonData>>();
            foreach (string name in spec.Keys) Make(name, spec[name], null, true, made);
            Apply(made);
            foreach (KeyValuePair<Component, JsonData> kv in made) Engine.Awaken(kv.Key);
        }

        GameObject Make(string name, JsonData spec, Transform parent, bool live, List<KeyValuePair<Component, JsonData>> made)
        {
            if (spec.IsString) spec = Get(Get(root, "shared"), (string)spec);
            GameObject go = new GameObject(name, live);
            if (live && !sceneObjects.ContainsKey(name)) sceneObjects[name] = go;
            if (!live && parent == null) prefabs[name] = go;
            if (parent != null) go.transform.SetParentLocal(parent);
            foreach (string key in spec.Keys)
            {
                JsonData v = spec[key];
                if (key == "children") foreach (string child in v.Keys) Make(child, v[child], go.transform, live, made);
                else if (key == "tag") go.tag = (string)v;
                else if (key == "active") go.active = (bool)v;
                else if (key == "position") go.transform.localPosition = (Vector3)Convert(typeof(Vector3), v);
                else
                {
                    Type t = Engine.TypeByName(key);
                    if (t == null) throw new Exception("scene table: no component type " + key);
                    Component c = t == typeof(Transform) ? go.transform : go.Find(t) ?? go.AddComponentInternal((Component)Activator.CreateInstance(t));
                    made.Add(new KeyValuePair<Component, JsonData>(c, v));
                }
            }
            return go;
        }

        void Apply(List<KeyValuePair<Component, JsonData>> made)
        {
            foreach (KeyValuePair<Component, JsonData> kv in made)
            {
                if (kv.Value.IsObject) foreach (string field in kv.Value.Keys) Set(kv.Key, field, kv.Value[field]);
                Fill(kv.Key, 0);
            }
        }

        GameObject Prefab(string name)
        {
            GameObject go;
            if (prefabs.TryGetValue(name, out go)) return go;
            JsonData spec = Get(Get(root, "prefabs"), name);
            if (spec == null) return prefabs[name] = new GameObject(name, false);
            List<KeyValuePair<Component, JsonData>> made = new List<KeyValuePair<Component, JsonData>>();
            Dictionary<string, GameObject> outer = sceneObjects;
            go = Make(name, spec, null, false, made);
            Apply(made);
            sceneObjects = outer;
            return go;
        }

        GameObject Resolve(string name)
        {
            GameObject go;
            return sceneObjects.TryGetValue(name, out go) ? go : Prefab(name);
        }

        void Set(object target, string name, JsonData v)
        {
            Type t = target.GetType();
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, Convert(f.FieldType, v)); return; }
            PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p == null) throw new Exception("scene table: " + t.Name + " has no field " + name);
            p.SetValue(target, Convert(p.PropertyType, v), null);
        }

        float F(JsonData v) { return v.IsDouble ? (float)(double)v : v.IsLong ? (long)v : (int)v; }

        object Convert(Type t, JsonData v)
        {
            if (v == null) return null;
            if (t == typeof(string)) return (string)v;
            if (t == typeof(int)) return v.IsInt ? (int)v : (int)F(v);
            if (t == typeof(float)) return F(v);
            if (t == typeof(double)) return (double)F(v);
            if (t == typeof(bool)) return (bool)v;
            if (t.IsEnum) return v.IsString ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (int)v);
            if (t == typeof(Vector2)) return v.IsArray ? new Vector2(F(v[0]), F(v[1])) : new Vector2(F(v["x"]), F(v["y"]));
            if (t == typeof(Vector3))
                return v.IsArray ? new Vector3(F(v[0]), F(v[1]), v.Count > 2 ? F(v[2]) : 0) : new Vector3(F(v["x"]), F(v["y"]), F(v["z"]));
            if (t == typeof(Rect))
                return v.IsArray ? new Rect(F(v[0]), F(v[1]), F(v[2]), F(v[3])) : new Rect(F(v["x"]), F(v["y"]), F(v["width"]), F(v["height"]));
            if (t == typeof(Color)) return new Color(F(v[0]), F(v[1]), F(v[2]), v.Count > 3 ? F(v[3]) : 1f);
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(v[0]), F(v[1]), F(v[2]));
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                Array a = Array.CreateInstance(e, v.Count);
                for (int i = 0; i < v.Count; i++) a.SetValue(Convert(e, v[i]), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < v.Count; i++) l.Add(Convert(t.GetGenericArguments()[0], v[i]));
                return l;
            }
            if (t == typeof(GameObject)) return Resolve((string)v);
            if (typeof(Component).IsAssignableFrom(t)) return Resolve((string)v).GetComponent(t);
            if (typeof(Object).IsAssignableFrom(t)) { Object asset = (Object)Activator.CreateInstance(t); asset.name = (string)v; return asset; }
            object o = Activator.CreateInstance(t);
            foreach (string key in v.Keys) Set(o, key, v[key]);
            Fill(o, 1);
            return o;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            List<FieldInfo> all = new List<FieldInfo>();
            for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
                all.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly));
            return all;
        }

        static bool Serializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && t != typeof(string) && !t.IsArray
                && !typeof(Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>
        /// Only public fields are filled here. Unity's serializer also fills private fields marked
        /// SerializeField, which this stub leaves as they are.
        /// </summary>
        internal static void Fill(object o, int depth)
        {
            if (o == null || depth > 4) return;
            if (o is Component && !(o is MonoBehaviour)) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                    else if (Serializable(t)) v = Activator.CreateInstance(t);
                    else if (t == typeof(GameObject) && f.Name.ToLowerInvariant().Contains("prefab")) v = new GameObject(f.Name, false);
                    else if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract)
                    {
                        Object asset = (Object)Activator.CreateInstance(t);
                        asset.name = f.Name;
                        v = asset;
                    }
                    if (v != null) f.SetValue(o, v);
                }
                if (v != null && Serializable(t)) Fill(v, depth + 1);
                Array a = v as Array;
                if (a != null && Serializable(t.GetElementType()))
                    foreach (object e in a) Fill(e, depth + 1);
            }
        }
    }
}
