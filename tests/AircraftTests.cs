/*
 * Checks the bomber and helicopter attacks, and the commandos they drop, inside mission 1 started
 * through GameplayTests.Play. Time advances only through wait commands and Host.RunFrame, so each
 * position and count is checked at a known elapsed time. The helpers count active objects by name,
 * compare vectors within 0.01, and check that a commando's NavMeshAgent, AI, motor, health and
 * IsGrounded flag are all on after landing and all off while falling. The commando tests also take
 * enemies straight from PoolingManager to test reuse and falling with no ground below.
 */
using System.Linq;
using FPSWeapons;
using ThirdPersonCover;
using UltimateAIPack;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Tests
{
    public class AircraftTests : GameTest
    {
        /// <summary>
        /// Counts only objects whose own activeSelf is true, so hidden pooled copies with the same
        /// name are left out.
        /// </summary>
        static int Active(string name)
        {
            return Host.SceneObjects.Count(o => o.name == name && o.activeSelf);
        }

        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Allows a gap of 0.01, far wider than the tolerance of Vector3 ==, and prints both
            // vectors on failure.
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
        }

        static void AssertCommando(GameObject commando, bool landed)
        {
            Assert.Equal(landed, commando.GetComponent<NavMeshAgent>().enabled);
            Assert.Equal(landed, commando.GetComponent<UltimateAI>().enabled);
            Assert.Equal(landed, commando.GetComponent<UltimateMotor>().enabled);
            Assert.Equal(landed, commando.GetComponent<CharacterHealth>().enabled);
            Assert.Equal(landed, commando.GetComponent<Animator>().GetBool("IsGrounded"));
        }

        [Fact]
        public void Bomber_FliesToTargetDropsBombAndLeaves()
        {
            GameplayTests.Play(1);
            // Two seconds in, the bomber is still west of the origin at height 60, heading along
            // +x (yaw 90), and has dropped nothing.
            Run("Bomber.Attack", "wait 2");
            Transform bomber = Find("Bomber").transform;
            Assert.InRange(bomber.position.x, -150f, -50f);
            Assert.Equal(60, bomber.position.y);
            Assert.Equal(90, bomber.eulerAngles.y, 1);
            Assert.Null(Find("Bomb(Clone)"));
            // At 4.1 s the bomb appears at (0, 60, 0) and moves at speed 15 along (200, -60, 0).
            Run("wait 2.1");
            GameObject bomb = Find("Bomb(Clone)");
            AssertNear(new Vector3(0, 60, 0), bomb.transform.position);
            AssertNear(new Vector3(200, -60, 0).normalized * 15, bomb.GetComponent<Rigidbody>().velocity);
            // By 8.3 s the bomber has reached (200, 60, 0) and hidden itself.
            Run("wait 4.2");
            Assert.False(Shown("Bomber"));
            AssertNear(new Vector3(200, 60, 0), bomber.position);
            // A second attack starts again from the west: after 1 s, x lies between -200 and -150.
            // The first bomb is still in the scene, so the second drop makes two.
            Run("Bomber.SetActive true", "Bomber.Attack", "wait 1");
            Assert.InRange(bomber.position.x, -200f, -150f);
            Run("wait 7.5");
            Assert.Equal(2, Host.SceneObjects.Count(o => o.name == "Bomb(Clone)"));
            Assert.False(Shown("Bomber"));
        }

        [Fact]
        public void Helicopter_LowersRopeFindsGroundDropsSoldiersAndLeaves()
        {
            GameplayTests.Play(1);
            // At 3 s the helicopter is still at height 30 and the rope has zero length.
            Run("Helicopter.Attack", "wait 3");
            Transform heli = Find("Helicopter").transform;
            Transform rope = Find("HelicopterRope").transform;
            Assert.Equal(30, heli.position.y);
            Assert.Equal(0, rope.localScale.y);
            // At 5 s it hovers at (0, 20, 0) with the rope at least 4 long and the first commando
            // out. One more commando appears each second, up to three.
            Run("wait 2");
            AssertNear(new Vector3(0, 20, 0), heli.position);
            Assert.True(rope.localScale.y >= 4);
            Assert.Equal(1, Active("Commando(Clone)"));
            Run("wait 1");
            Assert.Equal(2, Active("Commando(Clone)"));
            Run("wait 1");
            Assert.Equal(3, Active("Commando(Clone)"));
            AssertNear(new Vector3(0, 20, 0), heli.position);
            // Three stays the limit. By 13 s the helicopter has left for (0, 30, 100) and the rope
            // is drawn back in.
            Run("wait 6");
            Assert.Equal(3, Active("Commando(Clone)"));
            Assert.False(Shown("Helicopter"));
            AssertNear(new Vector3(0, 30, 100), heli.position);
            Assert.True(rope.localScale.y <= 0);
        }

        [Fact]
        public void MaxSoldierZero_StillDropsOne_NextAttackCountsAfresh()
        {
            GameplayTests.Play(1);
            AircraftController heli = Get<AircraftController>("Helicopter");
            // A limit of zero still drops one commando.
            heli.metaData.maxSoldier = 0;
            Run("Helicopter.Attack", "wait 15");
            Assert.Equal(1, Active("Commando(Clone)"));
            // With the limit at 2, the next attack adds two more: 1 + 2 = 3 active. So the count
            // starts again for each attack instead of counting the commando already dropped.
            heli.metaData.maxSoldier = 2;
            Run("Helicopter.SetActive true", "Helicopter.Attack", "wait 15");
            Assert.Equal(3, Active("Commando(Clone)"));
            Assert.False(Shown("Helicopter"));
        }

        [Fact]
        public void Commando_FallsWithAIOffLandsNearGroundAndDropsAgainFromPool()
        {
            GameplayTests.Play(1);
            // At 4.6 s the first commando has just left the helicopter: its AI is off, it is not
            // grounded, and layer 4 has weight 1.
            Run("Helicopter.Attack", "wait 4.6");
            GameObject commando = Find("Commando(Clone)");
            Animator anim = commando.GetComponent<Animator>();
            float y = commando.transform.position.y;
            AssertCommando(commando, false);
            Assert.Equal(1, anim.GetLayerWeight(4));
            Run("wait 0.5");
            // It falls more than 4 units in half a second.
            Assert.True(commando.transform.position.y < y - 4);
            // Stepping one frame at a time checks that the NavMeshAgent stays off on every frame
            // of the fall, not only at the end.
            while (!anim.GetBool("IsGrounded"))
            {
                Assert.False(commando.GetComponent<NavMeshAgent>().enabled);
                Host.RunFrame();
            }
            // On landing, y is between 0.5 and 1 and all the AI parts are on again.
            Assert.InRange(commando.transform.position.y, 0.5f, 1f);
            AssertCommando(commando, true);
            // Layer 4 keeps weight 1 for 0.16 s after landing and drops to 0 by 0.22 s.
            Run("wait 0.16");
            Assert.Equal(1, anim.GetLayerWeight(4));
            Run("wait 0.06");
            Assert.Equal(0, anim.GetLayerWeight(4));
            // Once deactivated, the same object comes back from the next SpecialEnemy request at
            // (5, 10, 5). Activating it must start a new fall and a new landing.
            commando.SetActive(false);
            GameObject again = PoolingManager.Instance.getPoolPrefab(PoolObjectType.SpecialEnemy, new Vector3(5, 10, 5), Quaternion.identity);
            Assert.Same(commando, again);
            again.SetActive(true);
            Run("wait 0.5");
            AssertCommando(commando, false);
            Assert.Equal(1, anim.GetLayerWeight(4));
            Run("wait 1");
            AssertCommando(commando, true);
            Assert.InRange(commando.transform.position.y, 0.5f, 1f);
        }

        [Fact]
        public void Commando_WithNoGroundBelow_KeepsFalling()
        {
            GameplayTests.Play(1);
            // x = 600 serves as a spot with no ground: after 3 s the commando is still falling and
            // is below -15.
            PoolingManager.Instance.getPoolPrefab(PoolObjectType.SpecialEnemy, new Vector3(600, 10, 0), Quaternion.identity).SetActive(true);
            Run("wait 3");
            GameObject commando = Find("Commando(Clone)");
            AssertCommando(commando, false);
            Assert.True(commando.transform.position.y < -15);
        }
    }
}
