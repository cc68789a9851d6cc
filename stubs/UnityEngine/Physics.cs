// Stand-in for the Unity engine: box colliders, ray casts and collision/trigger enter messages.
// No forces: bodies move only where the game or the host puts them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>Has no shape here: ray casts and contacts pass it by.</summary>
    public class MeshCollider : Collider { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The world-aligned box around the turned box.</summary>
        public override Bounds bounds
        {
            get
            {
                var r = transform.rotation;
                Vector3 ex = r * new Vector3(size.x / 2, 0, 0), ey = r * new Vector3(0, size.y / 2, 0), ez = r * new Vector3(0, 0, size.z / 2);
                var extents = new Vector3(
                    Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x),
                    Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y),
                    Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
                return new Bounds(transform.position + r * center, extents * 2);
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        internal Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size => extents * 2;
        internal Vector3 min => center - extents;
        internal Vector3 max => center + extents;

        internal bool Contains(Vector3 p) =>
            p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

        internal bool Overlaps(Bounds o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision(Collider other) { collider = other; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<BoxCollider> Boxes() =>
            Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().Where(b => b.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest box on a layer of the mask along the ray; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default;
            foreach (var box in Boxes())
            {
                // Rays test the world-aligned box around a turned collider, so they can hit a
                // turned box where Unity, which tests the turned box itself, would miss.
                var b = box.bounds;
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || b.Contains(origin)) continue;
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || (hitInfo.collider is not null && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = near, point = origin + ray.direction * near };
            }
            return hitInfo.collider is not null;
        }

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t is not null; t = t.parentT)
            {
                var body = t.gameObject.GetComponent<Rigidbody>();
                if (body is not null) return body;
            }
            return null;
        }

        /// <summary>Sends the enter messages for the pairs of boxes that began to overlap this frame.</summary>
        internal static void Touch()
        {
            var boxes = Boxes();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    Rigidbody ra = Body(a), rb = Body(b);
                    if ((ra is null && rb is null) || ReferenceEquals(ra, rb) || !a.bounds.Overlaps(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only the enter messages are sent in this stub; Unity also sends the Stay and
                    // Exit messages for triggers and collisions.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, ra, "OnTriggerEnter", b);
                        Tell(b, rb, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, ra, "OnCollisionEnter", new Collision(b));
                        Tell(b, rb, "OnCollisionEnter", new Collision(a));
                    }
                }
            }
            touching = now;
        }

        static void Tell(Collider c, Rigidbody body, string message, object about)
        {
            var targets = c.gameObject.components.OfType<MonoBehaviour>();
            if (body is not null && body.gameObject != c.gameObject) targets = targets.Concat(body.gameObject.components.OfType<MonoBehaviour>());
            foreach (var script in targets.ToArray()) Player.Send(script, message, about);
        }
    }
}
