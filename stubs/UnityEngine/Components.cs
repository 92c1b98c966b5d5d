// Stand-in for Unity's built-in components (not Unity): animators keep parameters, audio plays for
// a clip's length, box colliders send trigger messages, rigidbodies take pushes, rays hit boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// A trigger stays set here until cleared with SetBool; in Unity a trigger resets once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
        /// <summary>
        /// Play only records the name that IsName compares against; Unity would move the state on
        /// through the controller's transitions, which this stub does not have.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.floats = new Dictionary<string, float>(floats);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double endTime;

        public bool isPlaying => Time.realTime < endTime;

        public void Play() => endTime = clip == null ? 0 : Time.realTime + clip.length;

        public void Stop() => endTime = 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;

        // A force in the body's own axes, applied over one physics step of 0.02 s.
        public void AddRelativeForce(Vector3 force)
        {
            Vector3 right = transform.right;
            Vector3 world = new Vector3(force.x * right.x - force.y * right.y, force.x * right.y + force.y * right.x, force.z);
            velocity += world * (0.02f / mass);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // An orthographic camera looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z), Vector3.forward);
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Live() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

        // Hits the nearest box under a ray along +z.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            BoxCollider nearest = Live()
                .Where(c => c.Min.x <= ray.origin.x && ray.origin.x <= c.Max.x && c.Min.y <= ray.origin.y && ray.origin.y <= c.Max.y && c.Max.z >= ray.origin.z)
                .OrderBy(c => c.Min.z).FirstOrDefault();
            hitInfo = new RaycastHit { transform = nearest?.transform };
            return nearest != null;
        }

        // One physics step: pushed bodies move and slow down, then overlapping boxes get trigger messages.
        internal static void Step()
        {
            foreach (Rigidbody body in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * Time.deltaTime);
            }
            List<BoxCollider> live = Live();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider a = live[i], b = live[j];
                    if (a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in now)
            {
                bool entered = !contacts.Contains((a, b));
                Message(a, b, entered);
                Message(b, a, entered);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        static void Message(BoxCollider own, BoxCollider other, bool entered)
        {
            foreach (MonoBehaviour b in own.gameObject.GetBehaviours().ToList())
            {
                if (entered) Host.Send(b, "OnTriggerEnter", other);
                if (own.enabled && other.enabled && own.gameObject.activeInHierarchy) Host.Send(b, "OnTriggerStay", other);
            }
        }
    }
}
