// Stand-in for the Unity engine: the built-in components and assets the scripts use. Art is blank:
// a texture, clip, font or material holds nothing. A GUIText prints "NAME: text" when its text
// changes; an animation clip plays for a fixed time; sound plays nowhere.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        string _text = "";
        public Font font;
        public Vector2 pixelOffset;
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
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    /// A blank clip still takes time: each clip plays for ClipLength seconds, so a script that
    /// waits for "attack" or "damage" to end sees it end.
    public class Animation : Behaviour
    {
        public const float ClipLength = 0.5f;
        string playing;
        float until;

        public bool Play() { return Play("default"); }
        public bool Play(string animation)
        {
            playing = animation;
            until = Time.time + ClipLength;
            Engine.Animated(transform);
            return true;
        }
        public void Stop() { playing = null; }
        public bool IsPlaying(string name) { return playing == name && Time.time < until; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }
    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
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
    }

    public struct RaycastHit
    {
        public Collider collider;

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
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
