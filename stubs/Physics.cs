// Stand-in for the game engine (UnityEngine): rigidbodies under gravity, sphere colliders and the
// sphere cast the game sweeps for pickups. No collisions are solved.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    /// <summary>Moved each frame by the player loop: gravity, then velocity. Mass 1.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        // An impulse on a mass of 1 adds itself to the velocity.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest active sphere collider on the mask's layers that a sphere swept from origin touches.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Host.components.OfType<SphereCollider>().Where(c => c.gameObject.activeInHierarchy && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var scale = c.transform.lossyScale;
                float own = c.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                float reach = radius + own;
                var centre = c.transform.position;
                var m = origin - centre;
                float b = Vector3.Dot(m, dir), outside = Vector3.Dot(m, m) - reach * reach;
                float disc = b * b - outside;
                if (disc < 0f || (outside > 0f && b > 0f)) continue;
                float t = Math.Max(0f, -b - MathF.Sqrt(disc));
                if (t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { transform = c.transform, point = centre + (origin + dir * t - centre).normalized * own };
            }
            return best != float.MaxValue;
        }
    }
}
