// Stand-in for the Unity engine's physics: rigid bodies without gravity, sphere and world-aligned
// box colliders, contact and trigger messages, raycasts, and 2D circles in the x-y plane. Unity
// can't be had here; shapes overlap freely, with no push-back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        Vector3 force, torque;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => force += f;
        public void AddTorque(Vector3 t) => torque += t;

        internal void Step(float dt)
        {
            velocity = (velocity + force / mass * dt) * Mathf.Clamp01(1 - drag * dt);
            // Torque is divided by mass here, where Unity divides it by the body's inertia tensor,
            // and angular speed is not capped at Unity's default maxAngularVelocity of 7 radians
            // per second.
            angularVelocity = (angularVelocity + torque / mass * dt) * Mathf.Clamp01(1 - angularDrag * dt);
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    /// <summary>Axis-aligned in world space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    /// <summary>The other side of a contact: its collider, object, and the point with the normal toward the receiver.</summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        /// <summary>Each fixed step: integrate the bodies, then send the contact messages.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.Step(Time.fixedDeltaTime);
            var now = new HashSet<(Component, Component)>();
            Contacts(Object.FindObjectsOfType<Collider>(), now, "");
            Contacts(Object.FindObjectsOfType<Collider2D>(), now, "2D");
            touching = now;
        }

        static void Contacts(Component[] colliders, HashSet<(Component, Component)> now, string suffix)
        {
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    // 2D colliders are paired through a 3D Rigidbody in this stub, whereas Unity's
                    // 2D contacts need a Rigidbody2D.
                    Rigidbody ra = a.GetComponentInParent<Rigidbody>(), rb = b.GetComponentInParent<Rigidbody>();
                    if (ra == rb || !Touch(a, b, out Vector3 point, out Vector3 normal))
                        continue;
                    now.Add((a, b));
                    bool trigger = IsTrigger(a) || IsTrigger(b);
                    // Only Enter and Stay are ever sent: a pair that stops touching just drops out
                    // of touching, with no OnCollisionExit or OnTriggerExit as Unity would send.
                    string message = (trigger ? "OnTrigger" : "OnCollision") + (touching.Contains((a, b)) ? "Stay" : "Enter") + suffix;
                    Tell(a, ra, message, trigger ? b : Describe(b, point, normal));
                    Tell(b, rb, message, trigger ? a : Describe(a, point, -normal));
                }
        }

        static bool IsTrigger(Component c) => c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger;

        static object Describe(Component other, Vector3 point, Vector3 normal)
        {
            if (other is Collider2D c2)
                return new Collision2D { collider = c2 };
            return new Collision
            {
                collider = (Collider)other,
                gameObject = other.gameObject,
                contacts = new[] { new ContactPoint { point = point, normal = normal } },
            };
        }

        /// <summary>To the behaviours on the collider's object and on its Rigidbody's object.</summary>
        static void Tell(Component collider, Rigidbody body, string message, object other)
        {
            IEnumerable<MonoBehaviour> targets = collider.gameObject.components.OfType<MonoBehaviour>();
            if (body != null && body.gameObject != collider.gameObject)
                targets = targets.Concat(body.gameObject.components.OfType<MonoBehaviour>());
            foreach (MonoBehaviour m in targets.ToArray())
                if (m.awoken && !m.destroyed)
                    Engine.Send(m, message, other);
        }

        static Vector3 Centre(Component c)
        {
            Vector3 p = c.transform.position;
            if (c is Collider2D)
                p.z = 0;
            return p;
        }

        /// <summary>The normal points from b's surface toward a.</summary>
        static bool Touch(Component a, Component b, out Vector3 point, out Vector3 normal)
        {
            if (a is BoxCollider && !(b is BoxCollider))
            {
                bool touches = Touch(b, a, out point, out normal);
                normal = -normal;
                return touches;
            }
            Vector3 pa = Centre(a), pb = Centre(b), d = pa - pb;
            if (b is BoxCollider box)
            {
                // Sizes and radii are used as set, unscaled and unrotated, whereas Unity scales
                // collider shapes by the transform's lossy scale.
                Vector3 half = box.size / 2;
                if (a is BoxCollider boxA)
                {
                    Vector3 halfA = boxA.size / 2;
                    normal = Axis(d, half + halfA);
                    point = (Vector3.Max(pa - halfA, pb - half) + Vector3.Min(pa + halfA, pb + half)) / 2;
                    return Mathf.Abs(d.x) <= half.x + halfA.x && Mathf.Abs(d.y) <= half.y + halfA.y && Mathf.Abs(d.z) <= half.z + halfA.z;
                }
                point = Vector3.Max(pb - half, Vector3.Min(pa, pb + half));
                normal = pa == point ? Axis(d, half) : (pa - point).normalized;
                return (pa - point).magnitude <= Radius(a);
            }
            normal = d == Vector3.zero ? Vector3.up : d.normalized;
            point = pb + normal * Radius(b);
            return d.magnitude <= Radius(a) + Radius(b);
        }

        static float Radius(Component c) => c is SphereCollider s ? s.radius : ((CircleCollider2D)c).radius;

        /// <summary>The face normal of least penetration, for a centre offset d within half extents.</summary>
        static Vector3 Axis(Vector3 d, Vector3 extent)
        {
            int best = 0;
            for (int i = 1; i < 3; i++)
                if (extent[i] - Mathf.Abs(d[i]) < extent[best] - Mathf.Abs(d[best]))
                    best = i;
            Vector3 n = Vector3.zero;
            n[best] = Mathf.Sign(d[best]);
            return n;
        }

        /// <summary>The nearest non-trigger collider on the mask's layers; a ray that starts inside a collider passes out of it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // Triggers are always skipped, whereas Unity's raycasts hit triggers by default
                // unless Physics.queriesHitTriggers is false.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                if (Hit(c, origin, direction, out float t, out Vector3 normal) && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + direction * t, normal = normal, collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }

        static bool Hit(Collider c, Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
        {
            Vector3 centre = c.transform.position;
            normal = Vector3.zero;
            t = 0;
            if (c is SphereCollider s)
            {
                Vector3 oc = origin - centre;
                float b = Vector3.Dot(oc, dir), q = oc.sqrMagnitude - s.radius * s.radius, disc = b * b - q;
                if (q <= 0 || disc < 0)
                    return false;
                t = -b - (float)System.Math.Sqrt(disc);
                normal = (origin + dir * t - centre).normalized;
                return t >= 0;
            }
            Vector3 half = ((BoxCollider)c).size / 2;
            float near = float.MinValue, far = float.MaxValue;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float lo = centre[i] - half[i] - origin[i], hi = centre[i] + half[i] - origin[i];
                if (Mathf.Abs(dir[i]) < 1e-8f)
                {
                    if (lo > 0 || hi < 0)
                        return false;
                    continue;
                }
                float t1 = System.Math.Min(lo / dir[i], hi / dir[i]), t2 = System.Math.Max(lo / dir[i], hi / dir[i]);
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                }
                far = System.Math.Min(far, t2);
            }
            t = near;
            normal[axis] = -Mathf.Sign(dir[axis]);
            return near <= far && near >= 0;
        }
    }
}
