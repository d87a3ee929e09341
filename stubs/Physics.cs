// Stand-in for the Unity engine's physics, camera, navigation, legacy particles, gizmos, immediate
// GUI and the Android bridge. Contacts come from the host through SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class WheelCollider : Collider { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>
        /// The velocity changes at once, using a fixed 0.02 s step for Force and Acceleration,
        /// whereas Unity gathers added forces and applies them during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float step = 0.02f;
            velocity += mode == ForceMode.Force ? force * step / mass : mode == ForceMode.Acceleration ? force * step
                : mode == ForceMode.Impulse ? force / mass : force;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collider collider => gameObject.GetComponent<Collider>();
        public Collision(GameObject other) { gameObject = other; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider along the ray; a collider is the box of its transform's position and scale.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Collider c = go.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                Vector3 centre = go.transform.position, half = go.transform.localScale * 0.5f;
                // Each collider is an axis-aligned box from position and scale, with rotation
                // ignored, unlike Unity's real collider shapes. Because near starts at 0, a ray
                // that starts inside a box hits it at distance 0, whereas Unity does not detect
                // colliders that contain the ray's origin.
                float near = 0, far = float.MaxValue;
                if (!Slab(ray.origin.x, ray.direction.x, centre.x - half.x, centre.x + half.x, ref near, ref far)
                    || !Slab(ray.origin.y, ray.direction.y, centre.y - half.y, centre.y + half.y, ref near, ref far)
                    || !Slab(ray.origin.z, ray.direction.z, centre.z - half.z, centre.z + half.z, ref near, ref far)
                    || near >= best) continue;
                best = near;
                hit = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
            }
            return hit.collider != null;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A pinhole camera at the transform, looking along its forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            // The ray starts at the camera's position, whereas Unity's ray starts on the camera's
            // near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
    }

    public static class NavMesh
    {
        /// <summary>The walkable ground is flat at y = 0.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // The areaMask is ignored, and the ground is always the plane y = 0, unlike Unity,
            // which samples the baked NavMesh.
            bool near = Math.Abs(sourcePosition.y) <= maxDistance;
            hit = new NavMeshHit { position = near ? new Vector3(sourcePosition.x, 0, sourcePosition.z) : Vector3.zero, hit = near };
            return near;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance = 0.1f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        /// <summary>
        /// The call always returns true, and the agent then moves straight at constant speed,
        /// whereas Unity plans a path over the NavMesh, accelerates, and can fail the request.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }

        void Update()
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, destination) <= stoppingDistance) hasPath = false;
        }
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> drawn = new List<string>();
        public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add($"cube {center} size {size} {color}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => drawn.Add($"wire cube {center} size {size} {color}");
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Immediate-mode GUI: what the last OnGUI pass drew is kept in drawn for display.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static readonly List<string> drawn = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add($"label \"{text}\" at {position}");
        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image?.name} at {position} alpha {color.a:0.00}");
    }

    /// <summary>The Android device's Java side: each call is printed with its arguments in order.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) => Console.WriteLine($"Java {className}.{methodName}({string.Join(", ", args)})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Console.WriteLine($"Java static {className}.{methodName}({string.Join(", ", args)})");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default;
        }
    }
}
