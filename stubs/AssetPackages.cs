// Plain stand-ins for two asset-store packages (a cover-shooter health component and an AI pack):
// empty components whose only use here is being switched on and off.
using UnityEngine;

namespace ThirdPersonCover
{
    public class CharacterHealth : MonoBehaviour
    {
    }
}

namespace UltimateAIPack
{
    public class UltimateAI : MonoBehaviour
    {
    }

    public class UltimateMotor : MonoBehaviour
    {
    }
}
