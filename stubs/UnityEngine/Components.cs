// Stand-in for Unity's built-in components. Nothing is drawn, heard or simulated: renderers,
// animators, audio sources and bodies keep their state (sprite, offset, trigger, clip, velocity)
// so it can be read; the example delivers the collision and trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 offset) ? offset : Vector2.zero;

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        public string state;

        public void SetTrigger(string name) => trigger = name;

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        /// <summary>The force acts on a mass of 1 for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }
}
