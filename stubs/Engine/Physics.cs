// Stand-in for the Unity engine's physics: Physics.Raycast against boxes, Rigidbody (forces change
// velocities, nothing moves by itself), Collider, Collision and CharacterController.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        // Hits the nearest enabled collider of an active object on the mask, each collider a box of
        // its transform's localScale around its position, leaving out the one the ray starts in.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            var colliders = GameObject.scene.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
            foreach (var collider in colliders)
            {
                var half = collider.transform.localScale / 2;
                var min = collider.transform.position - half;
                var max = collider.transform.position + half;
                if (Entry(ray, min, max, out float distance) && distance > 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * distance };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Entry(Ray ray, Vector3 min, Vector3 max, out float entry)
        {
            entry = 0;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (direction == 0)
                {
                    if (origin < min[axis] || origin > max[axis])
                        return false;
                    continue;
                }
                float near = (min[axis] - origin) / direction, far = (max[axis] - origin) / direction;
                entry = System.Math.Max(entry, System.Math.Min(near, far));
                exit = System.Math.Min(exit, System.Math.Max(near, far));
            }
            return entry <= exit;
        }
    }

    public class Rigidbody : Component
    {
        // One physics step of Unity's default length, on a body of unit mass.
        const float Step = 0.02f;

        public Vector3 velocity { get; private set; }
        public Vector3 angularVelocity { get; private set; }
        public float maxAngularVelocity { get; set; } = 7;

        public void AddForce(Vector3 force) => velocity += force * Step;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Step;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Collider : Behaviour
    {
    }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public class CharacterController : Component
    {
        // Set by the scene (the engine's part): nothing moves the controller here.
        public bool isGrounded { get; set; }
    }
}
