// Stand-in for the Unity engine's drawing, sound, 2D physics and Android bridge components: they
// keep the values that the game sets, and the host prints them; no rendering, mixing or collision
// solving is done.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Moves by its velocity each fixed step; no gravity of its own and no collision solving.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public PhysicsMaterial2D sharedMaterial { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += (mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime) / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }
    }

    /// <summary>
    /// A Java object of the Android host; calls on it are recorded and reported, never answered.
    /// </summary>
    public class AndroidJavaObject
    {
        /// <summary>
        /// Every static call made on a host object: method name and arguments.
        /// </summary>
        public static event Action<string, object[]> Called;

        internal readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Called?.Invoke(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
