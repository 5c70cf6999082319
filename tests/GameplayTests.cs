/*
 * Plays the example's missions through typed commands and checks pick-ups, mission objectives,
 * saved progress, inventory items, weapon switching and the mission-failed screen. Play unlocks
 * the requested mission in PlayerPrefs and clicks through the menus, waiting out each transition.
 * Pick shows, collects and waits out one pick-up per word. Purchases are stored as PlayerPrefs
 * ints before Play, so the inventory reads them at the start. Most checks read UI state: item
 * colors (white usable, gray locked), label texts, and whether objects are shown.
 */
using FPSWeapons;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GameplayTests : GameTest
    {
        internal static void Play(int mission)
        {
            // Stores the larger of the asked mission and the stored value (default 1), so Play
            // never lowers progress: Play(1) with 5 stored keeps 5. Missions above 15 pick mode 2,
            // and the 1.1 s waits let each menu transition finish.
            PlayerPrefs.SetInt("UnlockedMission", System.Math.Max(mission, PlayerPrefs.GetInt("UnlockedMission", 1)));
            Run("MainMenu.OnMissionButtonClick", "wait 1.1", "MainMenu.OnModeClick " + (mission > 15 ? 2 : 1), "wait 1.1",
                "Mission" + mission + ".OpenMission", "ModeScreen.OnPlayButtonClick", "wait 0.1");
        }

        static void Pick(string kinds)
        {
            // One pick-up per word. The 1 s wait lets each one finish returning to the pool before
            // the next starts.
            foreach (string kind in kinds.Split(' '))
            {
                Run("PickUp.ShowPickUp " + kind, "PickUp.Picked", "wait 1");
            }
        }

        static Color ColorOf(string item)
        {
            return Get<Image>(item).color;
        }

        static InventoryItem.Detail Item(string name)
        {
            return Get<InventoryItem>("Item" + name).itemDetail;
        }

        [Fact]
        public void InventoryStart_PurchasedUnlockedOthersLocked()
        {
            // A stored 1 marks PDR as bought. RPG with 2 still shows gray, so only 1 counts here.
            PlayerPrefs.SetInt("PDR", 1);
            PlayerPrefs.SetInt("RPG", 2);
            Play(1);
            Run("Inventory.PlayAnimation", "wait 0.5");
            Assert.Equal(Color.white, ColorOf("ItemPDR"));
            Assert.Equal(Color.gray, ColorOf("ItemRPG"));
            Assert.Equal(Color.gray, ColorOf("ItemHealth"));
        }

        [Fact]
        public void PickUp_AddsItemAnimatesReturnsToPoolAndCompletesMission()
        {
            Play(1);
            // Picking health stores 20, shows its icon and moves mission 1's objective on to the
            // shield.
            Run("PickUp.ShowPickUp Health");
            Assert.True(Shown("PickUp") && Shown("HealthPickUp"));
            Run("PickUp.Picked");
            Assert.True(Item("Health").isPicked);
            Assert.Equal(20, Item("Health").ammount);
            Assert.True(Shown("IconHealth"));
            Assert.Equal(MissionHandler.MissionType.PickShield, Get<MissionHandler>("Mission").currentMissionType);
            // After 1 s the pick-up is scaled to zero, hidden and placed back under Pool, and the
            // icon rests at (1800, 100, 0).
            Run("wait 1");
            Assert.False(Shown("PickUp") || Shown("HealthPickUp") || Shown("IconHealth"));
            Assert.Equal(Vector3.zero, Find("PickUp").transform.localScale);
            Assert.Same(Find("Pool").transform, Find("PickUp").transform.parent);
            Assert.Equal(new Vector3(1800, 100, 0), Find("IconHealth").transform.position);
            Printed();
            // Shield and then SMG complete mission 1: mission 2 unlocks and an ad is asked for
            // ("would show" is printed).
            Pick("Shield SMG");
            Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMission"));
            Assert.Contains("would show", Printed());
        }

        [Theory]
        [InlineData("Shield", MissionHandler.MissionType.PickHealth)]
        [InlineData("Health Health", MissionHandler.MissionType.PickShield)]
        [InlineData("Health Shield Health", MissionHandler.MissionType.PickWeapon)]
        [InlineData("Health Shield Shield", MissionHandler.MissionType.PickWeapon)]
        [InlineData("Health Shield Ammo", MissionHandler.MissionType.PickWeapon)]
        public void Objective_AdvancesOnlyOnMatchingPickUp(string picks, MissionHandler.MissionType objective)
        {
            // Mission 1 wants health, then shield, then a weapon, and any other pick leaves the
            // objective unchanged. For example, Health Shield Ammo stops at PickWeapon and
            // progress stays at 1.
            Play(1);
            Pick(picks);
            Assert.Equal(objective, Get<MissionHandler>("Mission").currentMissionType);
            Assert.Equal(1, PlayerPrefs.GetInt("UnlockedMission"));
        }

        [Fact]
        public void CompletedMission_NeverLowersProgressNorCompletesAgain()
        {
            PlayerPrefs.SetInt("UnlockedMission", 5);
            Play(1);
            // Finishing mission 1 with 5 unlocked keeps 5. A further weapon pick does not complete
            // the mission again, so no ad is asked for.
            Pick("Health Shield SMG");
            Assert.Equal(5, PlayerPrefs.GetInt("UnlockedMission"));
            Printed();
            Pick("Blaster");
            Assert.DoesNotContain("would show", Printed());
        }

        [Fact]
        public void UseItems_PickedWhileClosedShowOnOpeningThenHealthShieldWeapon()
        {
            Play(1);
            Assert.False(Shown("Inventory"));
            // Items picked while the inventory is closed appear once it opens, and amounts print
            // with two digits, as in +05.
            Pick("Ammo Shield Health PDR");
            Run("Inventory.PlayAnimation", "wait 0.5");
            Assert.True(Shown("Inventory"));
            Assert.Equal("Ammo :+05", TextOf("AmmoLabel"));
            Assert.Equal("Shield Time :10", TextOf("ShieldLabel"));
            Assert.Equal("Health :+20", TextOf("HealthLabel"));
            Assert.Equal(Color.white, ColorOf("ItemShield"));
            Assert.Equal(Color.white, ColorOf("ItemHealth"));
            // When open, the inventory sits at the middle of the 1920x1080 screen at full scale.
            Assert.Equal(new Vector3(960, 540, 0), Find("Inventory").transform.position);
            Assert.Equal(Vector3.one, Find("Inventory").transform.localScale);
            // Health 90 plus the stored 20 stops at 100. That uses 10 and leaves 10, the item
            // stays white, and the inventory closes to scale zero.
            Run("Player.SetHealth -10", "ItemHealth.AddPlayerHealth", "wait 0.5");
            Assert.Equal(100, Get<PlayerController>("Player").getHealth());
            Assert.Equal("Health :+10", TextOf("HealthLabel"));
            Assert.Equal(Color.white, ColorOf("ItemHealth"));
            Assert.False(Shown("Inventory"));
            Assert.Equal(Vector3.zero, Find("Inventory").transform.localScale);
            // The shield spends its whole amount, and the inventory is shown again afterwards.
            Run("ItemShield.ApplyArmourShield", "wait 0.5");
            Assert.Equal(0, Item("Shield").ammount);
            Assert.True(Shown("Inventory"));
            Run("ItemPDR.ChangeWeapon");
            Assert.True(Shown("GunPDR"));
            Assert.False(Shown("GunSMG"));
        }

        [Fact]
        public void Inventory_PanelUnderAnActiveScaledHolderOpensThenCloses()
        {
            Play(1);
            InventorySystem inventory = Get<InventorySystem>("Inventory");
            // A panel created inactive under a holder scaled to 0.7 must still open to its own
            // full local scale and close on the second toggle.
            GameObject panel = new GameObject("Panel");
            panel.SetActive(false);
            panel.transform.SetParent(inventory.transform);
            inventory.ivAnimation.Obj = panel;
            inventory.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            inventory.transform.position = new Vector3(960, 540, 0);
            inventory.gameObject.SetActive(true);
            Run("Inventory.PlayAnimation", "wait 0.5");
            Assert.True(panel.activeSelf);
            Assert.Equal(Vector3.one, panel.transform.localScale);
            Run("Inventory.PlayAnimation", "wait 0.5");
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void Health_GapLargerThanStored_UsesAllAndLocks()
        {
            Play(1);
            Pick("Health");
            Run("Inventory.PlayAnimation", "wait 0.5");
            Assert.Equal(Color.white, ColorOf("ItemHealth"));
            // Health 50 plus 20 gives 70. The whole store is used, the label reads +00 and the
            // item turns gray.
            Run("Player.SetHealth -50", "ItemHealth.AddPlayerHealth");
            Assert.Equal(70, Get<PlayerController>("Player").getHealth());
            Assert.Equal("Health :+00", TextOf("HealthLabel"));
            Assert.Equal(Color.gray, ColorOf("ItemHealth"));
        }

        [Theory]
        [InlineData(0, "", 1, false, 0.5f)]
        [InlineData(1, "", 2, true, 1f)]
        [InlineData(0, "PDR", 1, true, 0.5f)]
        [InlineData(0, "PDR PDR", 1, true, 1f)]
        [InlineData(0, "PDR PDR", 2, true, 0.5f)]
        public void ChangeWeapon_NeedsPurchaseOrPickAndLocksSpentPick(int bought, string picks, int switches, bool switched, float shade)
        {
            // Nothing bought or picked never switches. Bought switches and stays white. One pick
            // switches once and then turns gray. Two picks leave the item white after one switch
            // and gray after two. The red channel is 0.5 for gray and 1 for white.
            PlayerPrefs.SetInt("PDR", bought);
            Play(1);
            if (picks != "")
            {
                Pick(picks);
            }
            Run("Inventory.PlayAnimation", "wait 0.5");
            for (int i = 0; i < switches; i++)
            {
                Run("ItemPDR.ChangeWeapon");
            }
            Assert.Equal(switched, Shown("GunPDR"));
            Assert.Equal(shade, ColorOf("ItemPDR").r);
        }

        [Theory]
        [InlineData(1, "Map 1-15")]
        [InlineData(16, "Map 16-30")]
        public void MissionFailed_PausesReplaysGoesHome(int mission, string map)
        {
            // Mission 16 is played in the second mode, so its map object is Map 16-30 instead of
            // Map 1-15.
            Play(mission);
            Printed();
            // Showing the fail panel pauses time and logs Mission Failed with the mission number.
            Run("GameFailed.SetActive true", "GameFailed.SetText \"Out of time\"");
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("Out of time", TextOf("FailedMessage"));
            Assert.Contains("Analytics: Mission Failed {Mission NO.: " + mission + "}", Printed());
            // Replay shows an ad, plays the click sound, logs Replay, sets time back to 1 and
            // reloads the map with the panel hidden.
            Run("GameFailed.OnReplayButtonClick", "wait 0.1");
            string printed = Printed();
            Assert.Contains("would show", printed);
            Assert.Contains("Playing ClickClip", printed);
            Assert.Contains("Mission Failed {Mission NO.: " + mission + ", Replay: 0}", printed);
            Assert.Equal(1, Time.timeScale);
            Assert.NotNull(Find(map));
            Assert.False(Shown("GameFailed"));
            // Home leaves the gameplay scene: the fail panel is gone and the main screen is shown.
            Run("GameFailed.SetActive true", "GameFailed.OnHomeButtonClick", "wait 0.1");
            printed = Printed();
            Assert.Contains("would show", printed);
            Assert.Contains("Mission Failed {Mission NO.: " + mission + ", Home Button Click: 0}", printed);
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Find("GameFailed"));
            Assert.True(Shown("MainScreen"));
        }
    }
}
