// Plain stand-in for the Unity engine: NavMeshAgent (only what the game calls).
namespace UnityEngine.AI
{
    /// <summary>Does no path finding.</summary>
    public class NavMeshAgent : Behaviour
    {
    }
}
