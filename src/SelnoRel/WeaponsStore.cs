/*
 * Runs the weapon shop screen. Next and previous buttons step a wrapping index through the weapons
 * list, show that weapon, slide it in while the last one slides out, and set the buy buttons from
 * its purchase state. Buying spends cash first, then gold, or goes through an in-app product; the
 * chosen weapon is saved under the CurrentGun preference and marked selected again in Start.
 * Reward videos and in-app buys report back through AdsManager events that each handler subscribes
 * just before the request and removes when it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SelnoRel
{
    public class WeaponsStore : MonoBehaviour
    {
        /// <summary>
        /// Index of the weapon on show; it is also cast to FPSWeapons.InventoryType, so the list
        /// order lines up with that enum.
        /// </summary>
        public int currentIndex;
        /// <summary>
        /// The weapon sliding out; set to the old currentIndex before each step.
        /// </summary>
        public int previousIndex;
        public List<WeaponDetail>weapons;
        public MenuPlayer menuPlayer;
        [SerializeField]
        private GameObject storeBgObject;
        /// <summary>
        /// Cooldown between next and previous clicks, in seconds.
        /// </summary>
        [Range(0.0f,5.0f)]
        [SerializeField]
        private float nextWeaponTime=1;
        /// <summary>
        /// Earliest Time.time at which a click counts again; a click at 3.0 s with a 1 s cooldown
        /// ignores clicks until 4.0 s.
        /// </summary>
        private float tempWeaponTime;
        public Transform mainPos, startPos, endPos;
        /// <summary>
        /// Lerp progress shared by both slide animations, reset to 0 whenever a new weapon is
        /// shown.
        /// </summary>
        public float tempSpeed;
        public bool isNextLerp, isPrevLerp;
        public float speed=2.0f;
        public GameObject notEnoughPanel;
        public GameObject buyButton;
        [SerializeField]
        private GameObject inAppButton;
        [SerializeField]
        private Text inAppPriceText;
        [SerializeField]
        private GameObject buyHintsPopup;

        private void OnEnable()
        {
            storeBgObject.SetActive(true);
        }

        private void OnDisable()
        {
            storeBgObject.SetActive(false);
        }
        void Start()
        {
            // Defaults to 0 when nothing was saved, so the first weapon is marked selected.
            int itemIndex = PlayerPrefs.GetInt("CurrentGun", 0);
            if (itemIndex>=0)
            {
                weapons[itemIndex].isSelected = true;
            }
            // The store opens on index 1, whatever weapon is saved.
            currentIndex = 1;

            OnDisplay();
            ShowHintsPopUp();
        }

        void Update()
        {
            // Only PrevPlayAnimation runs here, and both OnDisplay and OnPrevButtonClick set
            // isPrevLerp, so either direction slides the new weapon in from endPos and the old one
            // out to startPos.
            if (isPrevLerp)
            PrevPlayAnimation();
        }

        public void OnNextButtonClick()
        {
            if (Time.time < tempWeaponTime)//Delayed next button
            {
                return;
            }
            FPSWeapons.SoundController.Instance.PlaySound(FPSWeapons.SoundController.SoundType.Click);
            tempWeaponTime = Time.time + nextWeaponTime;
            previousIndex = currentIndex;
            currentIndex++;
            // Wraps past the end: with 5 weapons, index 4 steps to 5 and becomes 0.
            if (currentIndex >= weapons.Count)
            {
                currentIndex = 0;
            }
            OnDisplay();
         }

        /// <summary>
        /// Shows the weapon at currentIndex, tells the menu player which gun to hold, and restarts
        /// the slide by zeroing tempSpeed.
        /// </summary>
        void OnDisplay()
        {
            weapons[currentIndex].gameObject.SetActive(true);
            weapons[currentIndex].Show();
            menuPlayer.ActiveGun((FPSWeapons.InventoryType)currentIndex);
            isPrevLerp = true;
            SetBuyAndSelectButton();
            tempSpeed = 0;
        }
        public void OnPrevButtonClick()
        {
            if (Time.time < tempWeaponTime)//Delayed prev button
            {
                return;
            }
            FPSWeapons.SoundController.Instance.PlaySound(FPSWeapons.SoundController.SoundType.Click);
            tempWeaponTime = Time.time + nextWeaponTime;
            previousIndex = currentIndex;
            // Wraps below zero: with 5 weapons, index 0 becomes 5 and then the decrement leaves 4.
            if (currentIndex <= 0)
            {
                currentIndex = weapons.Count;
            }
            currentIndex--;


            weapons[currentIndex].gameObject.SetActive(true);
            weapons[currentIndex].Show();
            menuPlayer.ActiveGun((FPSWeapons.InventoryType)currentIndex);
            isPrevLerp = true;
            SetBuyAndSelectButton();
            tempSpeed = 0;
        }

        /// <summary>
        /// NextPlay Animtaion
        /// </summary>
        public void NextPlayAnimation()
        {
            // Progress grows with the frame time, so at speed 2 the slide takes half a second
            // whatever the frame rate.
            tempSpeed = tempSpeed + Time.deltaTime * speed;

            weapons[currentIndex].transform.localPosition = Vector3.Lerp(startPos.localPosition, mainPos.localPosition, tempSpeed);
            weapons[previousIndex].transform.localPosition = Vector3.Lerp(mainPos.localPosition, endPos.localPosition, tempSpeed);

            //Assigning Last Position
            if (weapons[currentIndex].transform.localPosition.Equals(mainPos.localPosition))
            {
                // Vector3.Lerp clamps progress to 1, so once tempSpeed reaches 1 both positions
                // equal their targets exactly and this exact comparison succeeds.
                if (weapons[previousIndex].transform.localPosition.Equals(endPos.localPosition))
                {
                    isNextLerp = false;
                    weapons[previousIndex].gameObject.SetActive(false);
                    tempSpeed = 0;
                }
            }
        }
        /// <summary>
        /// PrevPlay Animation
        /// </summary>
        public void PrevPlayAnimation()
        {
            tempSpeed = tempSpeed + Time.deltaTime * speed;
            // Mirror of NextPlayAnimation: the incoming weapon comes from endPos and the outgoing
            // one leaves toward startPos.
            weapons[currentIndex].transform.localPosition = Vector3.Lerp(endPos.localPosition, mainPos.localPosition, tempSpeed);
            weapons[previousIndex].transform.localPosition = Vector3.Lerp(mainPos.localPosition, startPos.localPosition, tempSpeed);

            //Assigning Last Position
            if (weapons[currentIndex].transform.localPosition.Equals( mainPos.localPosition))
            {
                if (weapons[previousIndex].transform.localPosition.Equals(startPos.localPosition))
                {
                    // The outgoing weapon is hidden only after it reaches startPos; clearing
                    // isPrevLerp stops Update from calling this again.
                    weapons[previousIndex].gameObject.SetActive(false);
                    isPrevLerp = false;
                    tempSpeed = 0;
                }
            }
	    }

        /// <summary>
        /// on Buy we have to check if we have enough money to buy or show the not enough money panel
        /// </summary>
        public void OnBuyButtonClick()
        {
            FPSWeapons.SoundController.Instance.PlaySound(FPSWeapons.SoundController.SoundType.Click);
            // Cash is checked first, so a weapon both currencies can pay for is bought with cash;
            // gold is tried only when cash falls short.
            if (MainMenuController.Instance.GetTotalCash() >= weapons[currentIndex].price)
            {
                MainMenuController.Instance.SetTotalCash(-weapons[currentIndex].price);

                AdsManager.Instance.SetEventWithParam("Weapon Store",
                    new Dictionary<string, object> {{ "Buy From Cash :", weapons[currentIndex].price } });
                weapons[currentIndex].Purchased();
                SetBuyAndSelectButton();
            }
            else if(MainMenuController.Instance.GetTotalGold() >= weapons[currentIndex].goldPrice)
            {
                MainMenuController.Instance.SetTotalGold(-weapons[currentIndex].goldPrice);
                weapons[currentIndex].Purchased();

                AdsManager.Instance.SetEventWithParam("Weapon Store",
                    new Dictionary<string, object> { { "Buy From Gold :", weapons[currentIndex].goldPrice } });

                SetBuyAndSelectButton();
            }
            else
            {
                // Neither balance covers the price, so the shortfall panel opens and nothing is
                // spent.
                notEnoughPanel.SetActive(true);
            }

        }
        public void OnInAppButtonClick()
        {
            // Subscribing just before the request lets the reply reach InAppItemPurchased; that
            // handler removes itself whatever the result.
            AdsManager.Instance.OnItemPurchased += InAppItemPurchased;
            AdsManager.Instance.PurchaseProduct(weapons[currentIndex].getSKU());
        }
        void InAppItemPurchased(bool _result, string _productID)
        {
            // A successful purchase hides both purchase buttons for the weapon on show.
            if (_result)
            {
                buyButton.SetActive(false);
                inAppButton.SetActive(false);
            }
            AdsManager.Instance.OnItemPurchased -= InAppItemPurchased;

        }

        /// <summary>
        /// select the current gun and disselect the other
        /// </summary>
        public void OnSelectButtonClick()
        {
            FPSWeapons.SoundController.Instance.PlaySound(FPSWeapons.SoundController.SoundType.Click);
            // Clears the flag on every weapon, then marks only the current one and saves its index
            // for Start.
            for (int i=0;i<weapons.Count;i++)
            {
                if (weapons[i].isSelected)
                {
                    weapons[i].isSelected = false;
                }

            }
            weapons[currentIndex].Selected();
            PlayerPrefs.SetInt("CurrentGun", currentIndex);
            SetBuyAndSelectButton();
        }

        void SetBuyAndSelectButton()
        {
            // An owned weapon hides both purchase buttons; an unowned one shows them with its
            // in-app price.
            if (weapons[currentIndex].isPurchased)
            {
                buyButton.SetActive(false);
                inAppButton.SetActive(false);
            }
            else
            {
                buyButton.SetActive(true);
                inAppButton.SetActive(true);
                // A price string such as "1.99" is shown as "1.99$"; for "0.99" the label is the
                // index followed by " $".
                if (weapons[currentIndex].GetInappPrice() != "0.99")
                {
                    inAppPriceText.text = weapons[currentIndex].GetInappPrice() + "$";
                }
                else
                {
                    inAppPriceText.text = currentIndex + " $";
                }
            }

        }

        public void OnWatchVideoButtonClick()
        {
            FPSWeapons.SoundController.Instance.PlaySound(FPSWeapons.SoundController.SoundType.Click);
            // The handler is attached before the video starts so the reward callback reaches it;
            // the request asks for 100 cash.
            AdsManager.Instance.OnRewardedVideoCallBack += WatchVideoReward;
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Cash,100);
        }

        void WatchVideoReward(RewardVideoResults result, RewardType type, int ammount)
        {
            // Only a completed video pays out, into gold or cash according to the reported type,
            // and is logged; any other result still unsubscribes.
            if (result.Equals( RewardVideoResults.Completed))
            {
                if (type.Equals( RewardType.Gold))
                {
                    MainMenuController.Instance.SetTotalGold(ammount);
                }else if (type.Equals( RewardType.Cash))
                {
                    MainMenuController.Instance.SetTotalCash(ammount);
                }
                AdsManager.Instance.SetEventWithParam("watch Video",
                   new Dictionary<string, object> { { type.ToString(), ammount } });
            }
            AdsManager.Instance.OnRewardedVideoCallBack -= WatchVideoReward;
        }
        /// <summary>
        /// play Button leaves the store and opens the mode screen
        /// </summary>
        public void PlayButton()
        {
            MainMenuController.Instance.OnLoadUnloadScreen(2, 3, "Mode");
            MainMenuController.Instance.screens[9].SetActive(false);
            // The banner call is skipped when no AdsManager exists.
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.ShowBanner();
            }
        }

        void ShowHintsPopUp()
        {
            // First run reads 0, shows the hints popup and stores 1, so later visits keep it
            // hidden.
            int showPop = PlayerPrefs.GetInt("BuyHints",0);
            if (showPop == 1)
            {
                buyHintsPopup.SetActive(false);
            }
            else
            {
                buyHintsPopup.SetActive(true);
                PlayerPrefs.SetInt("BuyHints", 1);
            }
        }
    }
}
