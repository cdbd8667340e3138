// Stand-in for Unity's physics and navigation, plain: colliders are boxes at their object; each
// fixed step rigidbodies move by their velocity (and gravity), agents walk straight to their
// destination, and trigger and collision messages reach the scripts of both objects by Unity's
// rules. The character controller moves against a flat ground at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Simulate drives one fixed step: every rigidbody steps first (gravity, drag, ground at y = 0)
    /// and records in moved how far it went, then agents walk, then each pair of enabled colliders
    /// where at least one has a body is tested by Touch. Touch reads moved, so bodies must step
    /// before pairs are checked. The touching set holds the pairs that overlapped after the last
    /// step; it decides between Enter, Stay and Exit messages and is replaced each step, and Reset
    /// clears it along with gravity.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            // Faces that only touch don't count as intersecting here, while Unity's
            // Bounds.Intersects compares inclusively and counts them.
            return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
        }
    }

    public class Collider : Component
    {
        bool enabledValue = true;
        public bool isTrigger;
        public Vector3 center;
        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 HalfSize { get { return Vector3.one * 0.5f; } }
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                // The box takes scale but not rotation, so a rotated collider keeps its unrotated
                // extents along the world axes, whereas Unity's bounds enclose the rotated shape.
                var h = Vector3.Scale(HalfSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), h * 2f);
            }
        }
        /// <summary>
        /// Clamps to the box, so for spheres and capsules the point lies on the box rather than on
        /// the curved surface Unity returns.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 p) { var b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size * 0.5f; } }
    }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize { get { return Vector3.one * radius; } }
    }
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Vector3 HalfSize { get { var v = Vector3.one * radius; v[direction] = Math.Max(radius, height / 2f); return v; } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f, skinWidth = 0.08f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(radius, height / 2f), radius); } }

        /// <summary>Moves by motion, stopped by the ground at y = 0; reports what it touched and hits the bodies it walks into.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var start = transform.position;
            var pos = start + motion;
            var flags = CollisionFlags.None;
            float bottom = pos.y + (bounds.min.y - start.y);
            if (bottom <= 0f && motion.y <= 0f) { pos.y -= bottom; flags |= CollisionFlags.Below; }
            transform.position = pos;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
            var me = bounds;
            // Colliders overlapped after the move are only reported; unlike Unity's controller
            // they don't block it, slopeLimit and stepOffset go unused, and Above is never set.
            foreach (var c in Physics.Colliders())
                if (c != this && !c.isTrigger && c.gameObject != gameObject && c.bounds.Intersects(me))
                {
                    flags |= c.bounds.max.y <= me.min.y + skinWidth ? CollisionFlags.Below : CollisionFlags.Sides;
                    Engine.Message(gameObject, "OnControllerColliderHit", new ControllerColliderHit
                    {
                        controller = this, collider = c, point = c.ClosestPoint(pos), normal = (pos - c.bounds.center).normalized,
                        moveDirection = motion.normalized, moveLength = motion.magnitude
                    });
                }
            collisionFlags = flags;
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 point, normal, moveDirection;
        public float moveLength;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public bool freezeRotation { get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; } set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                // Velocity changes at once here, whereas Unity applies added forces at the next
                // physics step.
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
            Constrain();
        }
        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            var d = transform.position - position;
            if (d.magnitude <= radius) AddForce(d.normalized * force * (1f - d.magnitude / radius), ForceMode.Force);
        }

        void Constrain()
        {
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
        }

        internal Vector3 moved;
        internal void Step(float dt)
        {
            moved = Vector3.zero;
            var joint = GetComponent<Joint>();
            if (isKinematic || (joint && joint.Holds(this))) return;
            // angularVelocity is never applied and bodies never push each other apart; only the
            // ground stops a body, and only one with gravity on.
            if (useGravity) velocity += Physics.gravity * dt;
            if (drag > 0) velocity *= Math.Max(0f, 1f - drag * dt);
            Constrain();
            var pos = transform.position + velocity * dt;
            var col = GetComponent<Collider>();
            if (useGravity && col && !col.isTrigger)
            {
                float bottom = pos.y + (col.bounds.min.y - transform.position.y);
                if (bottom < 0f) { pos.y -= bottom; if (velocity.y < 0) velocity.y = 0; }
            }
            moved = pos - transform.position;
            transform.position = pos;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;

        /// <summary>Holds its body in place while the body's weight is within breakForce; past it the joint breaks and is destroyed.</summary>
        internal bool Holds(Rigidbody body)
        {
            // The joint pins its body in place instead of linking it to connectedBody as Unity
            // does, and breaking sends no OnJointBreak message, which Unity sends.
            if (!body.useGravity || body.mass * Physics.gravity.magnitude <= breakForce) { body.velocity = Vector3.zero; return true; }
            Destroy(this);
            return false;
        }
    }
    public class CharacterJoint : Joint { }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f, stoppingDistance, baseOffset, radius = 0.5f, height = 2f;
        public bool updatePosition = true, updateRotation = true, isStopped;
        public Vector3 destination { get; set; }
        public Vector3 velocity { get; set; }
        public bool hasPath { get; private set; }
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }

        internal void Step(float dt)
        {
            if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
            var d = destination - transform.position;
            d.y = 0;
            float dist = d.magnitude;
            if (dist <= Math.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
            var step = d / dist * Math.Min(speed * dt, dist - stoppingDistance);
            velocity = d / dist * speed;
            if (updatePosition) transform.position += step;
            // Rotation snaps to face the target; Unity turns at angularSpeed and speeds up by
            // acceleration, both unused here.
            if (updateRotation) transform.rotation = Quaternion.LookRotation(d);
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

        internal static List<Collider> Colliders()
        {
            return Engine.ActiveObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => c && c.enabled).ToList();
        }

        static bool HasBody(Collider c) { return c is CharacterController || c.attachedRigidbody; }

        /// <summary>One fixed step: bodies and agents move, then overlaps start, keep or end triggers and collisions.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var rb in Engine.ActiveObjects().SelectMany(g => g.GetComponents<Rigidbody>()).ToList()) if (rb) rb.Step(dt);
            foreach (var a in Engine.ActiveObjects().SelectMany(g => g.GetComponents<NavMeshAgent>()).ToList()) if (a && a.enabled) a.Step(dt);
            var cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a || !b || a.gameObject == b.gameObject) continue;
                    if (!HasBody(a) && !HasBody(b)) continue;
                    var ra = a.attachedRigidbody; var rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic)) continue;
                    if (!Touch(a, b)) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    now.Add(pair);
                    bool fresh = !touching.Contains(pair);
                    if (trigger) { if (fresh) Both(a, b, "OnTriggerEnter"); else Both(a, b, "OnTriggerStay"); }
                    else if (fresh) Collide(a, b);
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && (pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.enabled && pair.Item2.enabled
                    && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Both(pair.Item1, pair.Item2, "OnTriggerExit");
            touching = now;
        }

        /// <summary>Whether the boxes overlap at some time in this step, as each body moved by its velocity (so fast bodies don't pass through).</summary>
        static bool Touch(Collider a, Collider b)
        {
            Bounds ba = a.bounds, bb = b.bounds;
            var move = (a.attachedRigidbody ? a.attachedRigidbody.moved : Vector3.zero) - (b.attachedRigidbody ? b.attachedRigidbody.moved : Vector3.zero);
            var end = ba.center - bb.center;
            float t0 = 0f, t1 = 1f;
            for (int i = 0; i < 3; i++)
            {
                float ext = ba.extents[i] + bb.extents[i], start = end[i] - move[i];
                if (Math.Abs(move[i]) < 1e-6f) { if (Math.Abs(end[i]) >= ext) return false; continue; }
                float u = (-ext - start) / move[i], v = (ext - start) / move[i];
                t0 = Math.Max(t0, Math.Min(u, v)); t1 = Math.Min(t1, Math.Max(u, v));
                if (t0 >= t1) return false;
            }
            return true;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Send(a, message, b);
            if (a && b) Send(b, message, a);
        }
        static void Send(Collider self, string message, object arg)
        {
            Engine.Message(self.gameObject, message, arg);
            var rb = self.attachedRigidbody;
            if (rb && rb.gameObject != self.gameObject) Engine.Message(rb.gameObject, message, arg);
        }
        static void Collide(Collider a, Collider b)
        {
            var va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector3.zero;
            var vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector3.zero;
            var point = a.ClosestPoint(b.bounds.center);
            // Each contact has a zero normal, whereas Unity fills in contact normals.
            Send(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point, thisCollider = a, otherCollider = b } } });
            if (a && b) Send(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point, thisCollider = b, otherCollider = a } } });
        }

        /// <summary>Casts a sphere against the ground at y = 0.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query)
        {
            // layerMask and query are ignored and a hit never carries a collider; Unity also casts
            // against the scene's colliders.
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction.normalized;
            if (direction.y < 0)
            {
                float d = (origin.y - radius) / -direction.y;
                if (d >= 0 && d <= maxDistance) hitInfo = new RaycastHit { point = origin + direction * (d + radius), normal = Vector3.up, distance = d };
            }
            return hitInfo.distance <= maxDistance;
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return SphereCast(origin, radius, direction, out hitInfo, maxDistance, AllLayers, QueryTriggerInteraction.UseGlobal);
        }
    }
}
