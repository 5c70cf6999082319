/*
 * Holds the player's health, kept within 0–100, and a shield timer that SetPlayerShield sets and
 * Update counts down to zero.
 */
using UnityEngine;

namespace FPSWeapons
{
    public class PlayerController : MonoBehaviour
    {
        [Range(0, 100)]
        [SerializeField]
        float health = 100;

        /// <summary>
        /// Seconds of shield left.
        /// </summary>
        float shieldTime;

        void Update()
        {
            // Stops at zero rather than going negative: 0.01 seconds left with a 0.02-second frame
            // gives 0.
            shieldTime = shieldTime > Time.deltaTime ? shieldTime - Time.deltaTime : 0;
        }

        public float getHealth()
        {
            return health;
        }

        /// <summary>
        /// Adds amount, kept within 0–100. Example: 70 plus 50 gives 100.
        /// </summary>
        public void SetHealth(float amount)
        {
            health = System.Math.Max(0, System.Math.Min(100, health + amount));
        }

        public void SetPlayerShield(float seconds)
        {
            // Replaces the time left rather than adding to it.
            shieldTime = seconds;
        }
    }
}
