// Stand-in for Unity's built-in components: colliders (plain world boxes), Rigidbody, renderers
// with a size set by the scene, ParticleSystem, Animator (its controller supplied by the scene),
// Camera, Light, AudioSource and Mesh. They store what the scripts set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box is axis-aligned and ignores the object's rotation and scale, as every bound in
        /// this stub does; Unity's collider bounds take both into account.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    /// <summary>Takes its box from the renderer beside it.</summary>
    public class MeshCollider : Collider
    {
        public bool convex;
        public override Bounds bounds => GetComponent<Renderer>() is Renderer r ? r.bounds : base.bounds;
    }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 force;
        /// <summary>
        /// This only sums the force. The position is ignored, and no torque or motion follows,
        /// unlike Unity's physics.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The size of the drawn box, set by the scene.</summary>
        public Vector3 size = Vector3.one;
        Material materialField;
        public Material material { get => materialField ?? (materialField = new Material()); set => materialField = value; }
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public Color startColor = Color.white;
        public MainModule main => new MainModule(this);
        public void Play() => isPlaying = true;
        /// <summary>
        /// This is empty here, unlike Unity, which advances the particles by t seconds.
        /// </summary>
        public void Simulate(float t) { }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }

    /// <summary>Unity's animation asset; here the scene's own class moves the states and sends events.</summary>
    public class RuntimeAnimatorController : Object
    {
        public virtual void Tick(Animator animator, float deltaTime) { }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [System.NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        string state = "";

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        /// <summary>
        /// A trigger is stored as a bool that stays set until ResetTrigger; Unity consumes a
        /// trigger when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        /// <summary>Plain orthographic view: the viewport's centre is the camera's position.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
            return transform.position + new Vector3((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// In this stub isPlaying never turns false again, because no clip ever ends; Unity clears
        /// it when playback stops.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    public struct CombineInstance { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Bounds bounds;

        /// <summary>Each vertex gets the normalised sum of the normals of the faces that use it.</summary>
        public void RecalculateNormals()
        {
            var sum = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                sum[a] += n; sum[b] += n; sum[c] += n;
            }
            for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
            normals = sum;
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }
}
