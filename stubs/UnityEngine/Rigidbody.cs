// Plain stand-in for the Unity engine: Rigidbody (only what the game calls).
namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    /// <summary>Keeps a velocity; there is no physics step and no mass, so every force mode adds to it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }
}
