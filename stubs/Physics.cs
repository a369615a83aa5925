// Stand-in for UnityEngine physics (Rigidbody, Collider, Physics, Camera, Ray): plain bodies with no
// gravity or rotation, axis-aligned boxes, enter events and raycasts. Only what the scripts, the
// start and the tests use. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public sealed class Rigidbody : Component
    {
        /// <summary>
        /// Nothing here adds gravity, unlike Unity, where useGravity is on by default; velocity
        /// changes only by AddForce or by assignment.
        /// </summary>
        public Vector3 velocity;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>Force acts for one physics step on a mass of 1; VelocityChange is added as it is.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Force adds force × 0.02, as for a mass of 1, whereas Unity divides by the body's
            // mass.
            velocity = velocity + (mode == ForceMode.Force ? force * Physics.step : force);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
    }

    /// <summary>One box shape: center and size in local space, scaled by the transform.</summary>
    public sealed class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        internal Vector3 halfSize
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool live { get { return enabled && !destroyed && gameObject.live; } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.rigidbody) return t.rigidbody;
                return null;
            }
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = worldCenter - other.worldCenter, a = halfSize, b = other.halfSize;
            return Math.Abs(d.x) < a.x + b.x && Math.Abs(d.y) < a.y + b.y && Math.Abs(d.z) < a.z + b.z;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public sealed class Collision
    {
        public readonly Collider collider;
        public readonly ContactPoint[] contacts;

        internal Collision(Collider other, Collider receiver)
        {
            collider = other;
            ContactPoint contact = new ContactPoint();
            // A single contact is placed midway between the two box centres, while Unity reports
            // the points where the surfaces actually touch.
            contact.point = (other.worldCenter + receiver.worldCenter) * 0.5f;
            contact.normal = (receiver.worldCenter - other.worldCenter).normalized;
            contacts = new ContactPoint[] { contact };
        }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal const float step = 0.02f;
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add(Tuple.Create(a, b));
            ignored.Add(Tuple.Create(b, a));
        }

        /// <summary>The nearest box that the ray enters (or starts in).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.worldCenter - c.halfSize, max = c.worldCenter + c.halfSize;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A box the ray starts inside is hit at distance 0 here, whereas Unity's Raycast
                // does not detect colliders that contain the ray's origin.
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        internal static void Reset()
        {
            touching.Clear();
            ignored.Clear();
        }

        static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject o in Host.objects.ToArray())
                foreach (Component c in o.components)
                    if (c is Collider && ((Collider)c).live) colliders.Add((Collider)c);
            return colliders;
        }

        /// <summary>Moves the bodies, then sends the enter messages of the pairs that began to overlap.</summary>
        internal static void Step()
        {
            foreach (GameObject o in Host.objects.ToArray())
            {
                Rigidbody body = o.rigidbody;
                if (body && o.live) o.transform.position = o.transform.position + body.velocity * step;
            }
            List<Collider> colliders = Colliders();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            List<Tuple<Collider, Collider>> entered = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    if (a.transform.root == b.transform.root || ignored.Contains(pair)) continue;
                    if ((!a.attachedRigidbody && !b.attachedRigidbody) || !a.Overlaps(b)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;
            // Only enter messages are sent; Unity also sends OnCollisionStay, OnCollisionExit,
            // OnTriggerStay and OnTriggerExit.
            foreach (Tuple<Collider, Collider> pair in entered)
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Send(a.gameObject, "OnTriggerEnter", b);
                    Host.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Host.Send(a.gameObject, "OnCollisionEnter", new Collision(b, a));
                    Host.Send(b.gameObject, "OnCollisionEnter", new Collision(a, b));
                }
            }
        }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The field of view is fixed at 60 degrees here; in Unity it is a settable property that
        /// defaults to 60.
        /// </summary>
        const float fieldOfView = 60f;

        /// <summary>The first active scene camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject o = Host.objects.Find(c => c.tag == "MainCamera" && c.live && c.GetComponent(typeof(Camera)));
                return o == null ? null : (Camera)o.GetComponent(typeof(Camera));
            }
        }

        /// <summary>A ray from the camera through a screen point (pixels from the bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180), aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }
}
