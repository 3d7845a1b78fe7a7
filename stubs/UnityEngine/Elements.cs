// Stand-in for the Unity engine: the built-in components and assets the scripts use. Art is blank:
// a texture, clip, font or material holds nothing. A GUIText prints "NAME: text" when its text
// changes; an animation clip plays for a fixed time; sound plays nowhere.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }
    public class AudioClip : Object { public float length; }
    public class Font : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        string _text = "";
        public Font font;
        public Material material = new Material();
        public Vector2 pixelOffset;
        public int fontSize;
        public Color color = Color.white;
        public string text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                if (!gameObject.template) Engine.Print(name + ": " + value);
            }
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = Color.gray;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    /// A blank clip still takes time: each clip plays for AnimationState.length seconds, so a
    /// script that waits for "attack" or "damage" to end sees it end.
    public class AnimationState
    {
        public string name;
        public float length = 0.5f, speed = 1f, time;
        public WrapMode wrapMode;
    }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        float until;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool isPlaying { get { return playing != null && (Time.time < until || this[playing].wrapMode == WrapMode.Loop); } }
        public bool Play() { return Play("default"); }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            playing = animation;
            until = Time.time + s.length / (s.speed == 0 ? 1 : s.speed);
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
        public bool IsPlaying(string name) { return playing == name && isPlaying; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger = true;
        public float radius = 0.5f;
    }
    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get { GameObject g = Engine.Find("Main Camera"); return g == null ? null : g.GetComponent<Camera>(); }
        }
        /// The stand-in's camera looks down -z with no perspective: the screen shows x and y
        /// around the camera's own position, ten units across.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(0.5f + (p.x - c.x) / 10f, 0.5f + (p.y - c.y) / 10f, p.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// The stand-in's colliders are spheres of Collider.radius around their objects.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, d);
                if (along < 0 || along > best) continue;
                if ((to - d * along).magnitude > c.radius) continue;
                best = along;
                hitInfo = new RaycastHit { collider = c, point = origin + d * along, distance = along };
            }
            return hitInfo.collider != null;
        }
    }
}
