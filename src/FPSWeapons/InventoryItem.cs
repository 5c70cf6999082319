/*
 * One inventory slot: its Detail says what it holds, whether it is purchased or picked up, and how
 * much is left. Purchase state lives in PlayerPrefs under the type's name, read by SetDetail and
 * written by Purchased, while the picked flag and amount are raised by
 * InventorySystem.AddPickUpItem. ChangeWeapon, AddPlayerHealth and ApplyArmourShield act only when
 * the item is purchased or picked, spend its amount, and may recolor the highlight with the lock
 * color from the InventorySystem found in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FPSWeapons {

    public class InventoryItem : MonoBehaviour
    {
        InventorySystem iv;
        [Serializable]
        public class Detail
        {
            public InventoryType type;
            public bool isPurchased;
            public bool isPicked;
            public float ammount;
            public Text titleText;
            /// <summary>
            /// The code reaches the same flags both through these properties and through the public
            /// fields.
            /// </summary>
            public bool IsPicked
            {
                get
                {
                    return isPicked;
                }
                set
                {
                    isPicked = value;
                }
            }

            public bool IsPurchased
            {
                get
                {
                    return isPurchased;
                }
                set
                {
                    isPurchased = value;
                }
            }
        }
        [SerializeField]
        Image ParentHighliter;
        public Detail itemDetail;

        void Start()
        {
            iv = FindObjectOfType<InventorySystem>();
        }

        public void ChangeColor(Color color) {
            print("Color old : "+ParentHighliter.color.ToString());
            print("Color value : "+color.ToString());
            ParentHighliter.color = color;
        }

        public bool IsPurchased()
        {
            return itemDetail.IsPurchased;
        }

        public bool IsPicked()
        {
            return itemDetail.IsPicked;
        }

        public void SetDetail()
        {
            // A stored 1 means purchased; a missing key reads as 0, so the item starts
            // unpurchased.
            if (PlayerPrefs.GetInt(itemDetail.type.ToString(), 0).Equals(1))
            {
                itemDetail.isPurchased = true;
            }
            else
            {
                itemDetail.isPurchased = false;
            }
        }

        public void Purchased()
        {
            PlayerPrefs.SetInt(itemDetail.type.ToString(), 1);
            itemDetail.isPurchased = true;
        }

        public void ChangeWeapon()
        {

            if (itemDetail.isPurchased || itemDetail.isPicked)
            {
                GameController.Instance.uiController.SwitchWeapon(itemDetail.type.GetHashCode());

                // Purchased weapons switch freely; only picked ones spend their amount, so an
                // amount of 2 allows two switches, the second leaving 0 and turning the highlight
                // to the lock color.
                if (!IsPurchased())
                {
                    // Each switch to a picked weapon spends one of its stored amount.
                    itemDetail.ammount--;
                    if (itemDetail.ammount <= 0)
                    {
                        ChangeColor(iv.LockColor);
                    }
                }
            }

        }

        public void AddPlayerHealth()
        {
            if (itemDetail.isPurchased || itemDetail.isPicked)
            {
                // The health missing below 100.
                float tempHealth = 100 - GameController.Instance.playerController.getHealth();
                // Gives at most the stored amount: with health 70 and 50 stored, 30 is missing, so
                // 30 is passed to SetHealth and 20 stays; with health 20, 80 is missing, so all 50
                // is passed and the slot is emptied and locked.
                if (tempHealth > itemDetail.ammount)
                {
                    GameController.Instance.playerController.SetHealth(itemDetail.ammount);
                    itemDetail.ammount = 0;
                    ChangeColor(iv.LockColor);
                }
                else
                {
                    GameController.Instance.playerController.SetHealth(tempHealth);
                    itemDetail.ammount -= tempHealth;
                }
                UpdateAmmount();
            }
            // The inventory animation runs even when the item is unavailable.
            GameController.Instance.inventory.PlayAnimation();

        }

        public void UpdateAmmount()
        {
            print("Update ammo...");
            if (itemDetail.titleText)
            {
                string header = string.Empty;
                if (itemDetail.type.Equals(InventoryType.Ammo))
                {
                    // The "00" format pads to two digits, so 5 shows as "05" and 120 as "120".
                    header = "Ammo :+" + itemDetail.ammount.ToString("00");
                }
                else if (itemDetail.type.Equals(InventoryType.Health))
                {
                    header = "Health :+" + itemDetail.ammount.ToString("00");
                }
                else if (itemDetail.type.Equals(InventoryType.Shield))
                {
                    header = "Shield Time :" + itemDetail.ammount.ToString("00");
                }
                else
                {
                    header = itemDetail.type.ToString();
                }
                itemDetail.titleText.text = header;
            }
        }

        public void AddAmmoClip()
        {
            GameController.Instance.inventory.PlayAnimation();
        }

        public void ApplyArmourShield()
        {

            if (itemDetail.isPurchased || itemDetail.isPicked)
            {
                // The whole stored amount is used at once, and the highlight color is left
                // unchanged here.
                GameController.Instance.playerController.SetPlayerShield(itemDetail.ammount);
                itemDetail.ammount = 0;
            }

            GameController.Instance.inventory.PlayAnimation();
        }
    }
}
