/*
 * Holds a Transform reference, assigned in the Unity inspector.
 */
using UnityEngine;

namespace SkyDiver
{
    public class GroundTarget : MonoBehaviour
    {

        public Transform target;
    }

}
