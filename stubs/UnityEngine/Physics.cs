// Stand-in for the engine's physics, plain: box colliders, gravity, resting, rolling and contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The box at the object's position, sized by its scale.</summary>
    public class Collider : Component { }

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

        /// <summary>A collider's box where it stands now.</summary>
        private struct Box
        {
            internal Collider collider;
            internal Vector3 min, max;
            internal bool moves;

            internal Box(Collider c)
            {
                collider = c;
                moves = c.rigidbody != null;
                Transform t = c.transform;
                Vector3 half = new Vector3(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y), Math.Abs(t.localScale.z)) / 2;
                min = t.position - half;
                max = t.position + half;
            }

            internal bool Contains(Vector3 p) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

            internal bool Touches(Box other, float margin) =>
                min.x - margin < other.max.x && other.min.x - margin < max.x &&
                min.y - margin < other.max.y && other.min.y - margin < max.y &&
                min.z - margin < other.max.z && other.min.z - margin < max.z;
        }

        private static List<Box> Boxes()
        {
            var boxes = new List<Box>();
            foreach (GameObject o in Engine.objects)
                if (o.active && o.GetComponent<Collider>() is Collider c)
                    boxes.Add(new Box(c));
            return boxes;
        }

        /// <summary>The nearest collider along the ray, skipping colliders that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float nearest = distance;
            foreach (Box box in Boxes())
            {
                if (box.Contains(origin))
                    continue;
                float enter = 0, exit = nearest;
                if (Slab(origin.x, d.x, box.min.x, box.max.x, ref enter, ref exit) && Slab(origin.y, d.y, box.min.y, box.max.y, ref enter, ref exit) &&
                    Slab(origin.z, d.z, box.min.z, box.max.z, ref enter, ref exit))
                {
                    nearest = enter;
                    hitInfo.collider = box.collider;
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
            var found = new List<Collider>();
            foreach (Box box in Boxes())
            {
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, box.min.x, box.max.x), Mathf.Clamp(position.y, box.min.y, box.max.y), Mathf.Clamp(position.z, box.min.z, box.max.z));
                if ((nearest - position).magnitude <= radius)
                    found.Add(box.collider);
            }
            return found.ToArray();
        }

        /// <summary>
        /// One fixed step: forces, gravity and motion for every body; a falling body whose box
        /// reaches the top of another collider rests on it and rolls with its spin; contacts
        /// that start send OnCollisionEnter to both objects.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Box> boxes = Boxes();
            foreach (GameObject o in Engine.objects.ToArray())
                if (o.active && o.rigidbody is Rigidbody body)
                    Move(body, dt, boxes);
            boxes = Boxes();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                if (boxes[i].moves)
                    for (int j = 0; j < boxes.Count; j++)
                        // A pair of bodies is taken once, when the first of the two comes up.
                        if (j != i && !(j < i && boxes[j].moves) && boxes[i].Touches(boxes[j], ContactMargin))
                            now.Add((boxes[i].collider, boxes[j].collider));
            HashSet<(Collider, Collider)> before = contacts;
            contacts = now;
            foreach ((Collider a, Collider b) in now)
                if (!before.Contains((a, b)))
                {
                    Engine.Guard(() => Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }));
                    Engine.Guard(() => Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }));
                }
        }

        private static void Move(Rigidbody body, float dt, List<Box> boxes)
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
            if (own == null || body.velocity.y > 0 || !FindSupport(new Box(own), boxes, oldY, out float top))
                return;
            float radius = Math.Abs(t.localScale.x) / 2;
            t.position.y = top + Math.Abs(t.localScale.y) / 2;
            body.velocity.y = 0;
            // A sideways push on a resting body turns into spin, so it rolls that way.
            body.angularVelocity += Vector3.Cross(Vector3.up, new Vector3(push.x, 0, push.z)) / radius;
            body.ClampSpin();
            Vector3 roll = Vector3.Cross(body.angularVelocity, Vector3.up) * radius;
            body.velocity.x = roll.x;
            body.velocity.z = roll.z;
        }

        /// <summary>The highest collider top under the box that lies between its bottom and its centre.</summary>
        private static bool FindSupport(Box own, List<Box> boxes, float oldCentreY, out float top)
        {
            top = float.MinValue;
            float centreY = Math.Max(oldCentreY, (own.min.y + own.max.y) / 2);
            foreach (Box c in boxes)
                if (c.collider != own.collider && c.min.x < own.max.x && c.max.x > own.min.x && c.min.z < own.max.z && c.max.z > own.min.z &&
                    c.max.y >= own.min.y && c.max.y <= centreY && c.max.y > top)
                    top = c.max.y;
            return top > float.MinValue;
        }

        internal static void Reset() => contacts.Clear();
    }
}
