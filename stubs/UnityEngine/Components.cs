// Stand-in for the Unity engine's built-in components (Camera, Animator, SpriteRenderer, colliders,
// Rigidbody2D, audio, ParticleSystem) and assets (Sprite, AudioClip, Material). Nothing is rendered,
// simulated or heard: each keeps the state that the game sets and reads, and the audio keeps a record.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>Size in world units (pixels / 100).</summary>
        public Vector2 size = Vector2.one;
        public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; size = new Vector2(width, height); }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 4f;
        private Matrix4x4? projection;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? new Matrix4x4 { m00 = Screen.height / (orthographicSize * Screen.width), m11 = 1f / orthographicSize, m22 = -0.002f, m23 = -1f, m33 = 1f }; }
            set { projection = value; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            // Camera rotation is ignored here, in this conversion and in WorldToScreenPoint, while
            // Unity's conversions follow the camera's rotation.
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * unit, p.y + (screen.y - Screen.height / 2f) * unit, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3((world.x - p.x) / unit + Screen.width / 2f, (world.y - p.y) / unit + Screen.height / 2f, world.z - p.z);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
        public override int GetHashCode() { return (state ?? "").GetHashCode(); }
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order (the host reads them: no controller consumes them).</summary>
        public readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state = "";
        public float speed = 1f;

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// The state reported is only the last name given to Play, unlike Unity's Animator, which
        /// reports the controller's current state as triggers and bools move it.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector2 s = sprite == null ? Vector2.zero : sprite.size;
                Vector3 scale = transform.lossyScale;
                // Only scale is applied, not rotation, unlike Unity, whose bounds enclose the
                // rotated sprite.
                return new Bounds(transform.position, new Vector3(s.x * Mathf.Abs(scale.x), s.y * Mathf.Abs(scale.y), 0f));
            }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;

        public void Play()
        {
            if (clip != null) Host.Played.Add(clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Host.Played.Add(clip);
        }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 1f;
        public bool playOnAwake = true;
        private bool playing;
        private float time;

        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }

        public void Play() { playing = true; time = 0f; }
        public void Clear() { }

        internal override void OnActivated() { if (playOnAwake && !playing) Play(); }

        internal override void Tick(float deltaTime)
        {
            if (!playing) return;
            time += deltaTime;
            if (time < duration) return;
            if (loop) time -= duration; else playing = false;
        }
    }
}
