// Stand-in for the Unity engine: the built-in components. No rendering and no sound: an Animator
// keeps its last trigger and state, an AudioSource counts its plays.
namespace UnityEngine
{
    // A sphere of the given radius at its object's world position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal float radius = 0.5f;

        // The Rigidbody on this object or a parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector3 force)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public class Animator : Behaviour
    {
        internal string trigger;
        internal string state;

        public void SetTrigger(string name)
        {
            trigger = name;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        internal int plays;

        public void Play()
        {
            plays++;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public static readonly Texture2D whiteTexture = new Texture2D();
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector2[] uv;
        public Color[] colors;
        public int[] triangles;

        // Has nothing to do without a renderer.
        public void Optimize()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}
