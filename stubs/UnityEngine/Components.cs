// Stand-in for the Unity engine, not Unity's code: audio, animation, physics, navigation, gizmos
// and UI components, with only the members that are called. Sound, animation and drawing are
// printed or kept as values; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public enum WrapMode { Once, Loop }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public void Play(string animation) => CrossFade(animation);

        /// <summary>A clip that the component lacks is not played, and that is logged.</summary>
        public void CrossFade(string animation)
        {
            // Even a clip that exists is not played or blended here, while Unity's CrossFade fades
            // to it over 0.3 seconds by default.
            if (!clips.ContainsKey(animation))
            {
                Debug.Log("Animation: no clip named " + animation);
            }
        }
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty here, unlike Unity's Animator, which stores the parameter and may change state; no
        /// transition ever happens.
        /// </summary>
        public void SetTrigger(string name) { }

        public void SetBool(string name, bool value) { }

        /// <summary>The clips playing on the layer: one, as nothing blends here.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[1];
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider on the ray; one that the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            // Only box colliders are tested, while Unity's Raycast tests every kind of collider.
            foreach (BoxCollider box in Engine.ActiveComponents().OfType<BoxCollider>().Where(b => b.enabled))
            {
                Quaternion toLocal = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = toLocal * (origin - box.transform.position) - box.center, d = toLocal * direction.normalized;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float half = box.size[i] / 2;
                    inside &= Math.Abs(o[i]) <= half;
                    if (d[i] == 0)
                    {
                        exit = Math.Abs(o[i]) > half ? -1 : exit;
                        continue;
                    }
                    float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color blue => new Color(0, 0, 1, 1);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos: sphere {color} at {center}, radius {radius}");
    }

    public class Sprite : Object { }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination each frame until it is within stoppingDistance.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 destination;
        bool moving;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
        }

        public void Stop() => moving = false;

        /// <summary>
        /// Moves in a straight line with no mesh, path, obstacles, acceleration or turning, unlike
        /// Unity's agent, which follows a path over the baked NavMesh.
        /// </summary>
        void Update()
        {
            Vector3 way = destination - transform.position;
            if (moving && way.magnitude > stoppingDistance)
            {
                transform.position += way.normalized * Math.Min(speed * Time.deltaTime, way.magnitude);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour { }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
