// Stand-in for the Unity engine (UnityEngine), which does not run here: box colliders and a box
// cast against them. Boxes are taken as axis-aligned.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        /// <summary>
        /// The box's size before its transform's scale.
        /// </summary>
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Sweeps the box from center along direction for maxDistance against the enabled colliders
        /// of active objects; hitInfo holds the nearest hit.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance)
        {
            hitInfo = new RaycastHit();
            var dir = direction.normalized;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled)
                {
                    continue;
                }
                // The box against the collider grown by the box's half size: a ray against a box.
                var half = Vector3.Scale(collider.size, collider.transform.lossyScale) * 0.5f + halfExtents;
                var offset = collider.transform.position - center;
                float enter = 0;
                float exit = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    if (dir[i] == 0)
                    {
                        if (System.Math.Abs(offset[i]) > half[i])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (offset[i] - half[i]) / dir[i];
                    float t2 = (offset[i] + half[i]) / dir[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && (hitInfo.collider == null || enter < hitInfo.distance))
                {
                    hitInfo.collider = collider;
                    hitInfo.distance = enter;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
