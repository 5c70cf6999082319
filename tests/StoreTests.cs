/*
 * Checks the weapon store opened from New Game: the card and model on show, paging with
 * wrap-around and a slide, and buying with cash, gold or an in-app sku. It also checks gun
 * selection and turning the model by dragging. Active lists the names of objects that start with a
 * prefix and are active in the hierarchy, which is how the tests see the current card or model.
 * Ownership is stored in PlayerPrefs under the weapon name, so it survives a scene reload.
 */
using System.Linq;
using Example;
using FPSWeapons;
using OnePF;
using SelnoRel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StoreTests : GameTest
    {
        static void OpenStore() => Run("MainMenu.OnNewGameButtonClick", "wait 1.1");

        static string[] Active(string prefix) => Host.SceneObjects.Where(o => o.name.StartsWith(prefix) && o.activeInHierarchy).Select(o => o.name).ToArray();

        [Fact]
        public void StoreStart_SelectsSavedGunOpensOnIndexOneAndHintsOnce()
        {
            // Saved gun 3 marks the sniper card as selected, yet the store still opens on the PDR
            // card.
            PlayerPrefs.SetInt("CurrentGun", 3);
            OpenStore();
            Assert.True(Get<WeaponDetail>("CardSniper").isSelected);
            Assert.Equal(new[] { "CardPDR" }, Active("Card"));
            // The price label joins the cash and gold prices, 50 cash or 2 gold for the PDR.
            Assert.Equal("PDR 50$|2@", TextOf("PDRName") + " " + TextOf("PDRPrice"));
            Assert.Equal(0.7f, Get<Image>("PDR damage").fillAmount, 3);
            Assert.False(Shown("PDR fireRateRow"));
            Assert.True(Shown("BuyHints"));
            // PDR is marked owned and scene 0 is reloaded. The store then hides the hints and the
            // buy button and shows Purchased.
            PlayerPrefs.SetInt("PDR", 1);
            SceneManager.LoadScene(0);
            Host.RunFrame();
            OpenStore();
            Assert.False(Shown("BuyHints"));
            Assert.Equal("Purchased", TextOf("PDRPrice"));
            Assert.False(Shown("BuyButton"));
        }

        [Fact]
        public void StoreNextPrev_ClickDelaySlideAndEquippedModel()
        {
            OpenStore();
            // The three clicks end on AMRifle. At 0.2 s the slide is still running, so both cards
            // are active and AMRifle lies between its end points.
            Run("StoreScreen.OnNextButtonClick", "StoreScreen.OnNextButtonClick", "StoreScreen.OnPrevButtonClick", "wait 0.2");
            Assert.Equal(new[] { "CardPDR", "CardAMRifle" }, Active("Card"));
            Assert.InRange(Find("CardAMRifle").transform.localPosition.x, 1f, 599f);
            Run("wait 0.8");
            Assert.Equal(new[] { "CardAMRifle" }, Active("Card"));
            Assert.Equal(new[] { "ModelAMRifle" }, Active("Model"));
        }

        [Fact]
        public void StoreNextPrev_WrapAroundBothEnds()
        {
            OpenStore();
            // Prev from PDR reaches SMG, which is owned from the start. Another prev wraps to the
            // last card, Blaster, and next wraps back to SMG.
            Run("StoreScreen.OnPrevButtonClick", "wait 1.1");
            Assert.Equal("Purchased", TextOf("SMGPrice"));
            Run("StoreScreen.OnPrevButtonClick", "wait 1.1");
            Assert.Equal(new[] { "CardBlaster" }, Active("Card"));
            Run("StoreScreen.OnNextButtonClick", "wait 1.1");
            Assert.Equal(new[] { "CardSMG" }, Active("Card"));
        }

        /// <summary>
        /// Cash is tried first: 50 cash pays and leaves 0. With 49 cash, 2 gold pays instead. With
        /// 49 cash and 1 gold neither is enough, so the panel and buy button stay.
        /// </summary>
        [Theory]
        [InlineData(50, 2, "0 2", "Purchased")]
        [InlineData(49, 2, "49 0", "Purchased")]
        [InlineData(49, 1, "49 1", "50$|2@")]
        public void StoreBuy_CashFirstThenGoldElseNotEnoughPanel(int cash, int gold, string left, string price)
        {
            PlayerPrefs.SetInt("TotalCash", cash);
            PlayerPrefs.SetInt("TotalGold", gold);
            OpenStore();
            Run("StoreScreen.OnBuyButtonClick");
            Assert.Equal(left, PlayerPrefs.GetInt("TotalCash") + " " + PlayerPrefs.GetInt("TotalGold"));
            Assert.Equal(price, TextOf("PDRPrice"));
            Assert.Equal(price != "Purchased", Shown("NotEnoughPanel"));
            Assert.Equal(price != "Purchased", Shown("BuyButton"));
        }

        [Fact]
        public void StoreInApp_UnpaidChangesNothingPaidUnlocksTheWeapon()
        {
            OpenStore();
            Run("StoreScreen.OnInAppButtonClick");
            Assert.Equal(0, PlayerPrefs.GetInt("PDR"));
            Assert.True(Shown("InAppButton"));
            // The paid sku weapon_pdr unlocks PDR, hides the in-app button and logs the analytics
            // event.
            OpenIAB.PayNextPurchase("weapon_pdr");
            Run("StoreScreen.OnInAppButtonClick");
            Assert.Equal(1, PlayerPrefs.GetInt("PDR"));
            Assert.False(Shown("InAppButton"));
            Assert.Equal("Purchased", TextOf("Heading"));
            Assert.Contains("Analytics: In Apps {weapon_pdr: 1}", Printed());
        }

        [Fact]
        public void InAppSkus_EachUnlocksItsOwnWeapon()
        {
            // Skus is read from index 1 on. Sku i maps to InventoryType value i - 1, whose name is
            // the PlayerPrefs key, which goes from 0 to 1 after a paid purchase.
            for (int i = 1; i < Scenes.Skus.Length; i++)
            {
                string weapon = ((InventoryType)(i - 1)).ToString();
                Assert.Equal(0, PlayerPrefs.GetInt(weapon));
                OpenIAB.PayNextPurchase(Scenes.Skus[i]);
                Run("AdsManager.PurchaseProduct " + Scenes.Skus[i]);
                Assert.Equal(1, PlayerPrefs.GetInt(weapon));
            }
        }

        [Fact]
        public void StoreSelectAndPlay_KeepsOnlyTheChosenGunAndOpensModes()
        {
            OpenStore();
            Run("StoreScreen.OnNextButtonClick", "StoreScreen.OnSelectButtonClick");
            // One next from PDR reaches AMRifle, stored as gun 2, and only that card stays
            // selected.
            Assert.Equal(2, PlayerPrefs.GetInt("CurrentGun"));
            Assert.Equal(new[] { "CardAMRifle" }, Get<WeaponsStore>("StoreScreen").weapons.Where(w => w.isSelected).Select(w => w.name));
            Run("StoreScreen.PlayButton", "wait 1.1");
            Assert.True(Shown("ModeScreen"));
            Assert.False(Shown("StoreScreen"));
        }

        [Fact]
        public void StoreDrag_TurnsTheModelByTheAccumulatedDrag()
        {
            // The two drags add up to 200 horizontal and 100 vertical. That gives a y turn of -4,
            // stored as 356, and an x turn of 2.
            Run("WeaponModels.OnDrag 100 50", "WeaponModels.OnDrag 100 50");
            Vector3 angles = Find("WeaponModels").transform.localEulerAngles;
            Assert.Equal(2f, angles.x, 1);
            Assert.Equal(356f, angles.y, 1);
        }
    }
}
