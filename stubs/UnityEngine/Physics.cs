// Stand-in for the game engine (UnityEngine), which cannot be had here: cameras, raycasts against
// collider bounds, character movement, particles, renderers and animation state, written for this
// project. No renderer and no dynamics: only what the game's code calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
        }

        public bool Contains(Vector3 p)
        {
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        // Distance along the ray to where it enters the box, or -1.
        internal float Enter(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (var axis = 0; axis < 3; axis++)
            {
                float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return -1;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        protected abstract Vector3 extents { get; }

        public Bounds bounds
        {
            get
            {
                var c = transform.TransformPoint(center);
                // The extents are neither scaled nor rotated by the transform, unlike Unity, whose
                // bounds is the world-space box around the scaled, rotated collider.
                return new Bounds { min = c - extents, max = c + extents };
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 extents { get { return size * 0.5f; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        protected override Vector3 extents { get { return new Vector3(radius, Mathf.Max(radius, height / 2), radius); } }
    }

    public class CharacterController : CapsuleCollider
    {
        /// <summary>
        /// No gravity is applied and the result is always true, unlike Unity, which adds gravity
        /// and returns whether the controller is grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }

        /// <summary>
        /// Nothing blocks the motion and no collision flags are returned, unlike Unity, where
        /// colliders stop the controller and Move returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        // Host-facing: the pushes given so far (there are no dynamics here).
        public Vector3 addedForce;
        public void AddForce(Vector3 force) { addedForce += force; }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue, DefaultRaycastLayers); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            var best = float.MaxValue;
            foreach (var c in Engine.Find(typeof(Collider)).Cast<Collider>())
            {
                var b = c.bounds;
                // Triggers are always skipped, unlike Unity, which by default hits triggers. The
                // test is only against each collider's axis-aligned box.
                if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0 || b.Contains(ray.origin)) continue;
                var t = b.Enter(ray);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hit = new RaycastHit { collider = c };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public bool orthographic;
        public float orthographicSize = 1;

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get { return Engine.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        // Half the view's height and width at distance 1 (perspective) or in all (orthographic).
        Vector2 Half
        {
            get
            {
                var h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(h * aspect, h);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var scale = orthographic ? 1 : local.z;
            return new Vector3((local.x / (Half.x * scale) + 1) * 0.5f * Screen.width, (local.y / (Half.y * scale) + 1) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var scale = orthographic ? 1 : position.z;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * Half.x * scale, (position.y / Screen.height * 2 - 1) * Half.y * scale, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1));
            return new Ray(near, far - near);
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near and far planes, each facing into the view.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var t = camera.transform;
            Vector3 f = t.rotation * Vector3.forward, r = t.rotation * Vector3.right, u = t.rotation * Vector3.up, p = t.position;
            // Only the perspective case is built and orthographic is ignored, unlike Unity, which
            // also gives planes for orthographic cameras.
            var tanV = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            var tanH = tanV * camera.aspect;
            return new[]
            {
                new Plane(r + f * tanH, p), new Plane(-r + f * tanH, p), new Plane(u + f * tanV, p), new Plane(-u + f * tanV, p),
                new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane)
            };
        }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Behaviour
    {
        Particle[] particles = new Particle[0];
        public bool isPlaying { get; private set; }
        public Color startColor = Color.white;
        public bool enableEmission = true;

        public struct Particle
        {
            public Vector3 axisOfRotation;
        }

        /// <summary>
        /// Nothing is emitted, unlike Unity. Particles exist only as given to SetParticles.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public int GetParticles(Particle[] buffer)
        {
            var count = System.Math.Min(buffer.Length, particles.Length);
            System.Array.Copy(particles, buffer, count);
            return count;
        }

        public void SetParticles(Particle[] buffer, int size) { particles = buffer.Take(size).ToArray(); }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        float end = float.MinValue;
        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name creates a state here, unlike Unity, which returns null for a
                // name with no clip.
                if (!states.TryGetValue(name, out var state))
                    states[name] = state = new AnimationState { length = clip != null && clip.name == name ? clip.length : 0 };
                return state;
            }
        }

        public bool isPlaying { get { return Time.time < end; } }

        public bool Play()
        {
            if (clip == null) return false;
            var state = this[clip.name];
            end = Time.time + (state.speed < 0 ? state.time / -state.speed : (state.length - state.time) / Mathf.Max(state.speed, 1e-6f));
            return true;
        }
    }

    public class Animator : Behaviour
    {
        // Host-facing: the parameters set so far.
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) { bools[name] = value; }
    }
}
