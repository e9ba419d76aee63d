// Stand-in for the engine's physics, plain: box colliders, gravity, resting, rolling and contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The box at the object's position, sized by its scale.</summary>
    public class Collider : Component
    {
        internal Vector3 half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) / 2;

        internal Vector3 min => transform.position - half;

        internal Vector3 max => transform.position + half;

        internal bool Contains(Vector3 p) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        internal bool Touches(Collider other, float margin) =>
            min.x - margin < other.max.x && other.min.x - margin < max.x &&
            min.y - margin < other.max.y && other.min.y - margin < max.y &&
            min.z - margin < other.max.z && other.min.z - margin < max.z;
    }

    /// <summary>A body of mass 1; forces and torques act over the next fixed step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        public bool useGravity = true;
        internal Vector3 force;
        internal Vector3 torque;

        public void AddForce(Vector3 f) => force += f;

        public void AddTorque(Vector3 t) => torque += t;

        /// <summary>
        /// Pushes away from the explosion, seen upwardsModifier below its position, with a force
        /// falling off linearly to nothing at the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = (transform.position - explosionPosition).magnitude;
            if (distance < explosionRadius)
                force += away.normalized * explosionForce * (1 - distance / explosionRadius);
        }

        internal void ClampSpin()
        {
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        private const float Gravity = 9.81f;
        private const float ContactMargin = 0.01f;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        private static List<T> Active<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject o in Engine.objects)
                if (o.active && o.GetComponent<T>() is T part)
                    found.Add(part);
            return found;
        }

        /// <summary>The nearest collider along the ray, skipping colliders that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float nearest = distance;
            foreach (Collider c in Active<Collider>())
            {
                if (c.Contains(origin))
                    continue;
                float enter = 0, exit = nearest;
                if (Slab(origin.x, d.x, c.min.x, c.max.x, ref enter, ref exit) && Slab(origin.y, d.y, c.min.y, c.max.y, ref enter, ref exit) &&
                    Slab(origin.z, d.z, c.min.z, c.max.z, ref enter, ref exit) && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-6f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>The colliders whose box comes within the radius of the centre.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Active<Collider>().FindAll(c =>
            {
                Vector3 lo = c.min, hi = c.max;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
                return (nearest - position).magnitude <= radius;
            }).ToArray();
        }

        /// <summary>
        /// One fixed step: forces, gravity and motion for every body; a falling body whose box
        /// reaches the top of another collider rests on it and rolls with its spin; contacts
        /// that start send OnCollisionEnter to both objects.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider> colliders = Active<Collider>();
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                Vector3 push = body.force * dt;
                body.velocity += push;
                body.angularVelocity += body.torque * dt;
                body.force = body.torque = Vector3.zero;
                body.ClampSpin();
                if (body.useGravity)
                    body.velocity.y -= Gravity * dt;
                Transform t = body.transform;
                float oldY = t.position.y;
                t.position += body.velocity * dt;
                Collider own = body.GetComponent<Collider>();
                if (own == null || body.velocity.y > 0 || !FindSupport(own, colliders, oldY, out float top))
                    continue;
                Vector3 half = own.half;
                t.position.y = top + half.y;
                body.velocity.y = 0;
                // A sideways push on a resting body turns into spin, so it rolls that way.
                body.angularVelocity += Vector3.Cross(Vector3.up, new Vector3(push.x, 0, push.z)) / half.x;
                body.ClampSpin();
                Vector3 roll = Vector3.Cross(body.angularVelocity, Vector3.up) * half.x;
                body.velocity.x = roll.x;
                body.velocity.z = roll.z;
            }
            var now = new HashSet<(Collider, Collider)>();
            var handled = new HashSet<Collider>();
            foreach (Collider a in colliders)
            {
                if (a.rigidbody == null)
                    continue;
                handled.Add(a);
                foreach (Collider b in colliders)
                    if (!handled.Contains(b) && a.Touches(b, ContactMargin))
                        now.Add((a, b));
            }
            HashSet<(Collider, Collider)> before = contacts;
            contacts = now;
            foreach ((Collider a, Collider b) in now)
                if (!before.Contains((a, b)))
                {
                    Engine.Guard(() => Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }));
                    Engine.Guard(() => Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }));
                }
        }

        /// <summary>The highest collider top under the box that lies between its bottom and its centre.</summary>
        private static bool FindSupport(Collider own, List<Collider> colliders, float oldCentreY, out float top)
        {
            top = float.MinValue;
            Vector3 p = own.transform.position, half = own.half;
            foreach (Collider c in colliders)
            {
                if (c == own)
                    continue;
                Vector3 lo = c.min, hi = c.max;
                bool under = lo.x < p.x + half.x && hi.x > p.x - half.x && lo.z < p.z + half.z && hi.z > p.z - half.z;
                if (under && hi.y >= p.y - half.y && hi.y <= Math.Max(oldCentreY, p.y) && hi.y > top)
                    top = hi.y;
            }
            return top > float.MinValue;
        }

        internal static void Reset() => contacts.Clear();
    }
}
