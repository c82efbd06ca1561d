// Stand-in for Unity's built-in components (physics, navigation, animation, audio, rendering, IMGUI):
// each keeps the state that the scripts set and read; bodies and agents move in Physics.Simulate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the object's position (rotation and scale are not applied).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object whose box the ray crosses (boxes the ray starts in aside).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.Gone || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
                    Vector3 min = go.transform.position + box.center - box.size / 2;
                    Vector3 max = min + box.size;
                    if (Inside(origin, min, max)) continue;
                    float t = Entry(origin, d, min, max);
                    if (t >= 0 && t <= maxDistance && t < best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { collider = box, distance = t, point = origin + d * t };
                    }
                }
            }
            return best < float.MaxValue;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && far >= 0 ? near : -1;
        }

        /// <summary>Moves non-kinematic bodies by their velocity and enabled agents toward their destination.</summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.Gone || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    // Bodies move by velocity alone: no gravity, drag or collision response, all
                    // of which Unity's physics applies.
                    if (c is Rigidbody body && !body.isKinematic) go.transform.position += body.velocity * dt;
                    if (c is NavMeshAgent agent) agent.Move(dt);
                }
            }
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity = Vector3.zero;
        bool hasDestination;
        Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            // Always accepts the target; Unity's agent returns false when it is not on a NavMesh.
            return true;
        }

        internal void Move(float dt)
        {
            Vector3 to = destination - transform.position;
            // The agent heads straight at the destination at full speed, with no NavMesh path,
            // acceleration or turning as in Unity.
            if (!enabled || !hasDestination || to.magnitude <= Math.Max(stoppingDistance, 0.01f))
            {
                velocity = Vector3.zero;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += to.normalized * Math.Min(speed * dt, to.magnitude);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Parameters as last set; a trigger reads true once set.</summary>
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        /// <summary>
        /// Stays true until SetBool clears it; in Unity a transition that uses the trigger resets
        /// it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        public float volume { get { return level; } set { level = Math.Clamp(value, 0f, 1f); } }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour { }

    public class Texture : Object { }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public Material material;
        Material[] slots = new Material[0];

        /// <summary>Hands back a copy: edits show only once the array is assigned back.</summary>
        public Material[] materials
        {
            // Copies only the array, so the materials in it are shared; Unity's getter gives the
            // renderer instanced copies of its materials.
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }
    }

    public class HideInInspector : Attribute { }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>The labels drawn in the last frame's OnGUI, for the host to show.</summary>
        public static readonly List<string> Labels = new List<string>();

        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Only records the text; position and style are ignored and nothing is drawn, unlike
        /// Unity.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
    }
}
