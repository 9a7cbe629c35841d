// Stand-in for Unity's Rigidbody (UnityEngine): the state and forces that Physics.Step moves.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        public float drag;
        public float angularDrag = 0.05f;
        Vector3 v, w, accel, dv, angularAccel, dw;

        public Vector3 velocity { get => v; set => v = value; }
        // World axis, radians a second.
        public Vector3 angularVelocity { get => w; set => w = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => Add(ref accel, ref dv, force, mode);
        // The stand-in has no inertia tensor: Force and Impulse torques are taken over the mass.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Add(ref angularAccel, ref dw, torque, mode);

        void Add(ref Vector3 a, ref Vector3 d, Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) f /= mass;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) a += f;
            else d += f;
        }

        // One fixed step: forces and gravity into velocity, then drag and Unity's default cap of
        // 7 rad/s on the spin, velocity into the pose; forces clear.
        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                v = (v + accel * dt + dv + (useGravity ? Physics.gravity * dt : Vector3.zero)) / (1 + drag * dt);
                w = (w + angularAccel * dt + dw) / (1 + angularDrag * dt);
                if (w.magnitude > 7) w = w.normalized * 7;
                transform.position += v * dt;
                if (w.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
            }
            accel = dv = angularAccel = dw = Vector3.zero;
        }
    }
}
