// Stand-in for the Unity engine: plain physics. Boxes are axis-aligned (rotation is ignored), the
// character controller only lands on boxes below it and crosses triggers; no rigidbodies.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal Vector3 Min => WorldCenter - HalfSize;
        internal Vector3 Max => WorldCenter + HalfSize;
        Vector3 WorldCenter => transform.position + Vector3.Scale(center, transform.lossyScale);

        Vector3 HalfSize {
            get {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f;
                return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }

        internal bool Contains(Vector3 p) => p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal static BoxCollider[] All => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.Live).ToArray();
    }

    [Flags]
    public enum CollisionFlags { None = 0, CollidedBelow = 4 }

    public class ControllerColliderHit
    {
        public Vector3 point { get; internal set; }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        /// <summary>
        /// radius and slopeLimit are stored but Move never reads them. Unity uses the radius for
        /// the capsule's collisions and the slope limit to decide what can be walked up.
        /// </summary>
        public float radius { get; set; } = 0.5f;
        public float slopeLimit { get; set; } = 45f;

        /// <summary>Moves the object; moving down, it stops on top of a solid box under it. Then
        /// tells both sides of each trigger box that its position entered or left.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            float foot = height / 2f;
            CollisionFlags flags = CollisionFlags.None;
            BoxCollider[] boxes = BoxCollider.All;
            if (motion.y < 0f) {
                BoxCollider ground = boxes
                    .Where(b => !b.isTrigger && b.gameObject != gameObject)
                    .Where(b => to.x >= b.Min.x && to.x <= b.Max.x && to.z >= b.Min.z && to.z <= b.Max.z)
                    .Where(b => from.y - foot >= b.Max.y - 0.01f && to.y - foot <= b.Max.y)
                    .OrderByDescending(b => b.Max.y).FirstOrDefault();
                if (ground != null) {
                    to.y = ground.Max.y + foot;
                    flags = CollisionFlags.CollidedBelow;
                    transform.position = to;
                    var hit = new ControllerColliderHit { point = new Vector3(to.x, ground.Max.y, to.z) };
                    Engine.SendToObject(gameObject, "OnControllerColliderHit", hit);
                }
            }
            transform.position = to;
            foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger)) {
                bool was = trigger.Contains(from), now = trigger.Contains(to);
                if (was != now) {
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    Engine.SendToObject(gameObject, message, trigger);
                    Engine.SendToObject(trigger.gameObject, message, this);
                }
            }
            return flags;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box face that the ray meets within maxDistance; a box that holds the
        /// origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Only box colliders are tested, so a ray never hits a character controller, unlike
            // Unity, where its capsule can be hit.
            foreach (BoxCollider box in BoxCollider.All.Where(b => !b.Contains(origin))) {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                for (int axis = 0; axis < 3; axis++) {
                    float o = Get(origin, axis), dir = Get(d, axis), min = Get(box.Min, axis), max = Get(box.Max, axis);
                    if (Mathf.Abs(dir) < 1e-9f) {
                        if (o < min || o > max) {
                            near = float.PositiveInfinity;
                        }
                        continue;
                    }
                    float t1 = (min - o) / dir, t2 = (max - o) / dir;
                    if (Math.Min(t1, t2) > near) {
                        near = Math.Min(t1, t2);
                        normal = Set(Vector3.zero, axis, dir > 0 ? -1f : 1f);
                    }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0f && near <= best) {
                    best = near;
                    hitInfo = new RaycastHit { point = origin + d * near, normal = normal, collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) {
                v.x = value;
            } else if (axis == 1) {
                v.y = value;
            } else {
                v.z = value;
            }
            return v;
        }
    }
}
