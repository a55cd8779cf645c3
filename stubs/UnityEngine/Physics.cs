// Stand-in for UnityEngine's physics (headless engine stand-in): box colliders with world bounds
// (axis-aligned), trigger and collision messages between overlapping colliders where one side has a
// Rigidbody, and Raycast against the bounds. Nothing is simulated beyond that.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The collider's box in local space (before the transform's scale).</summary>
        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox;
                Vector3 e = local.extents;
                var b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        /// <summary>
        /// The ray is tested against the axis-aligned world bounds, so a rotated box is hit
        /// anywhere inside the box that encloses it; Unity tests the collider's own oriented shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { m_Collider = this, point = ray.GetPoint(d), distance = d };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// The transform moves at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collision
    {
        internal Collider m_Collider;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider.transform; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static List<Collider> LiveColliders()
        {
            return Engine.Live<Collider>().Where(c => c.enabled).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>The object whose collider is hit first by the main camera's ray through a screen point.</summary>
        internal static GameObject ObjectUnderScreenPoint(Vector2 point)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            return Raycast(cam.ScreenPointToRay(point), out RaycastHit hit) ? hit.collider.gameObject : null;
        }

        /// <summary>One physics step: enter/stay/exit messages for the pairs that overlap.</summary>
        internal static void Simulate()
        {
            List<Collider> all = LiveColliders();
            var boxes = all.Select(c => c.bounds).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // isKinematic is never read, so two kinematic bodies, or a kinematic body and
                    // a collider with no Rigidbody, still get OnCollision messages; Unity sends
                    // collision messages only when at least one side has a non-kinematic
                    // Rigidbody.
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!boxes[i].Intersects(boxes[j])) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(pair);
                }
            foreach (var pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                string msg = s_Touching.Contains(pair) ? (trigger ? "OnTriggerStay" : "OnCollisionStay") : (trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                Notify(pair.Item1, pair.Item2, msg, trigger);
                Notify(pair.Item2, pair.Item1, msg, trigger);
            }
            foreach (var pair in s_Touching)
            {
                if (now.Contains(pair) || !pair.Item1 || !pair.Item2) continue;
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                Notify(pair.Item1, pair.Item2, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
                Notify(pair.Item2, pair.Item1, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
            }
            s_Touching = now;
        }

        static void Notify(Collider self, Collider other, string message, bool trigger)
        {
            if (!self || !other) return;
            object arg = trigger ? (object)other : new Collision { m_Collider = other };
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.m_Components.ToList())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                        Engine.CallMessage(mb, message, arg);
        }

        internal static void Reset() { s_Touching = new HashSet<(Collider, Collider)>(); }
    }
}
