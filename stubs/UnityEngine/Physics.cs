// Stands in for Unity's engine: physics components with no simulation. What physics would compute
// (wheel rpm and slip, collisions, where a body goes) is set or reported by the host or a test.
namespace UnityEngine
{
    public class Collider : Component { }

    public class Collision { }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Camera : Behaviour { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.3f, steerAngle, motorTorque, brakeTorque, rpm;
        /// <summary>Where physics would report the wheel touching the ground, and its slip.</summary>
        public WheelHit groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit;
            RaycastHit ground;
            return Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius);
        }
    }

    public static class Physics
    {
        /// <summary>Hits only the flat ground at y = 0.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (origin.y < 0 || direction.y >= 0)
                return false;
            hitInfo.distance = origin.y * length / -direction.y;
            hitInfo.point = origin + direction * (hitInfo.distance / length);
            return hitInfo.distance <= maxDistance;
        }
    }
}
