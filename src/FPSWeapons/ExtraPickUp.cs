/*
 * Shows one pickup model, credits it when collected, then shrinks the object back into the pool.
 * ShowPickUp resets scale, parent and colliders and stores the matching entry in currentPickUp,
 * which Picked reads, so ShowPickUp must run first. Picked adds the amount to the inventory, plays
 * the icon animation, may advance the mission and starts Scale. Scale shrinks the object over
 * about half a second, then deactivates the model, parents the object under the pooling manager
 * and deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace FPSWeapons
{
    public class ExtraPickUp : MonoBehaviour
    {
        /// <summary>
        /// One possible pickup: the inventory type it grants, the model shown for it and the amount
        /// added when it is collected.
        /// </summary>
        [System.Serializable]
        public class PickUp
        {
            [SerializeField]
            string name;
            public InventoryType type;
            public GameObject pickupObject;
            public float ammount;
        }

        public PickUp currentPickUp;
        public List<PickUp> pickups;

        public GameObject particle;
        float tempTime;
        Coroutine scaleRoutine;

        BoxCollider boxCollider;
        CapsuleCollider capsuleCollider;

        public void ShowPickUp(InventoryType _type)
        {
            ResetObject();

            for (int i = 0; i < pickups.Count; i++)
            {
                // Entries without a model are skipped. If several entries share the type, all
                // their models are activated and the last one becomes currentPickUp; if none
                // match, currentPickUp keeps its earlier value.
                if (pickups[i].type.Equals(_type) && pickups[i].pickupObject)
                {
                    currentPickUp = pickups[i];
                    pickups[i].pickupObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Call when pickup collectd
        /// </summary>
        public void Picked()
        {
            print("Picked...");
            GameController.Instance.inventory.AddPickUpItem(currentPickUp.type, currentPickUp.ammount);
            GameController.Instance.uiController.IconAnimation(new Vector3(Screen.width / 2, Screen.height / 2, 0), GameController.Instance.inventory.ivAnimation.startPos.position, currentPickUp.type.GetHashCode());
            switch (GameController.Instance.currentMissionHandler.currentMissionType)
            {
                case MissionHandler.MissionType.PickHealth:
                    if (currentPickUp.type.Equals(InventoryType.Health))
                    {
                        GameController.Instance.currentMissionHandler.NextMission();
                    }
                    break;
                case MissionHandler.MissionType.PickShield:
                    if (currentPickUp.type.Equals(InventoryType.Shield))
                    {
                        GameController.Instance.currentMissionHandler.NextMission();
                    }
                    break;
                case MissionHandler.MissionType.PickWeapon:
                    // For the weapon mission, any type other than Health, Shield and Ammo counts
                    // as a weapon.
                    if (!currentPickUp.type.Equals(InventoryType.Health) && !currentPickUp.type.Equals(InventoryType.Shield) && !currentPickUp.type.Equals(InventoryType.Ammo))
                    {
                        GameController.Instance.currentMissionHandler.NextMission();
                    }
                    break;
            }
            // Restarts the shrink from full size, since Scale reads its progress from tempTime.
            tempTime = 0;
            // Picking again stops the running shrink, so only one shrink chain runs.
            if (scaleRoutine != null)
            {
                StopCoroutine(scaleRoutine);
            }
            scaleRoutine = StartCoroutine(Scale());
        }
        /// <summary>
        /// Runs one frame of the shrink and, until the scale reaches zero, starts a fresh copy of
        /// itself for the next frame, keeping its handle in scaleRoutine.
        /// </summary>
        IEnumerator Scale()
        {
            tempTime += Time.deltaTime;
            // The lerp factor is tempTime * 2, so the object is gone after 0.5 s; at 60 fps, after
            // 15 frames tempTime is 0.25 and the scale is 0.5. Lerp clamps the factor at 1, so the
            // scale lands on exactly zero and the Equals check below ends the chain.
            transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, tempTime * 2);
            yield return null;
            if (!transform.localScale.Equals(Vector3.zero))
            {
                StopCoroutine(Scale());
                scaleRoutine = StartCoroutine(Scale());
            }
            else
            {
                currentPickUp.pickupObject.SetActive(false);
                // Parenting under the pooling manager returns the object to the pool; ResetObject
                // detaches it again on the next ShowPickUp.
                transform.SetParent(PoolingManager.Instance.gameObject.transform);
                gameObject.SetActive(false);
                StopCoroutine(Scale());
            }
        }
        void ResetObject()
        {
            gameObject.SetActive(true);
            transform.parent = null;

            // Collider references are fetched once and cached; both a BoxCollider and a
            // CapsuleCollider must exist on this object, as both are enabled below.
            if (!boxCollider)
            {
                boxCollider = gameObject.GetComponent<BoxCollider>();
            }

            if (!capsuleCollider)
            {
                capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
            }

            boxCollider.enabled = true;
            capsuleCollider.enabled = true;
            // Undoes the zero scale left by Scale.
            transform.localScale = Vector3.one;
        }
    }
}
