/*
 * Checks the mission chooser. It covers how the stored UnlockedMission count becomes progress
 * labels for two sets of fifteen missions, and the pop-up for an open or a locked mission. It also
 * covers starting gameplay and loading it additively. OpenModes stores the count before opening
 * the mode screen, because the labels are filled as the screen opens, and its wait lets the fade
 * finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MissionTests : GameTest
    {
        static void OpenModes(int unlocked)
        {
            PlayerPrefs.SetInt("UnlockedMission", unlocked);
            Run("MainMenu.OnMissionButtonClick", "wait 1.1");
        }

        /// <summary>
        /// Reads both set progress labels, then the label of the given mission and of the next one,
        /// which is the first locked mission.
        /// </summary>
        static string[] Texts(int mission) => new[] { "Missions1Progress", "Missions2Progress", "Mission" + mission, "Mission" + (mission + 1) }.Select(TextOf).ToArray();

        [Fact]
        public void MissionLists_OpenUpToUnlockedWithProgressAndReturnToTheChooser()
        {
            OpenModes(7);
            // Progress is padded to two digits over 15: 7 unlocked gives 07/15, and the second set
            // stays Locked.
            Assert.Equal(new[] { "07/15", "Locked", "Mission :7", "Locked" }, Texts(7));
            Run("MainMenu.OnModeClick 1", "wait 1.1", "Mission1.OpenMission", "MainMenu.OnBackButtonClick", "wait 1.1");
            Assert.True(Shown("ModeChooser"));
            Assert.False(Shown("MissionPopUp"));
        }

        /// <summary>
        /// Counts past 15 fill the second set: 18 gives 15/15 and 18 - 15 = 3, shown as 03/15.
        /// </summary>
        [Theory]
        [InlineData(15, "15/15", "Locked")]
        [InlineData(18, "15/15", "03/15")]
        [InlineData(27, "15/15", "12/15")]
        public void MissionLists_ProgressOfBothSets(int unlocked, string first, string second)
        {
            OpenModes(unlocked);
            Assert.Equal(new[] { first, second, "Mission :" + unlocked, "Locked" }, Texts(unlocked));
        }

        [Fact]
        public void MissionTap_PopUpWithTitleRewardsSpriteAndAnimation()
        {
            OpenModes(1);
            Run("MainMenu.OnModeClick 1", "wait 1.1", "Mission1.OpenMission");
            Assert.True(Shown("MissionPopUp"));
            Assert.Equal("MISSION :1", TextOf("PopUpTitle"));
            Assert.True(Shown("PlayButton"));
            // The cash text has a two-character prefix before its number, and the time text ends
            // in " sec". The rewards are only checked against ranges.
            Assert.InRange(int.Parse(TextOf("PopUpCash").Substring(2)), 300, 999);
            Assert.InRange(int.Parse(TextOf("PopUpGold")), 1, 19);
            Assert.InRange(int.Parse(TextOf("PopUpTime").Replace(" sec", "")), 120, 299);
            Assert.Equal("Mission1Sprite", Get<Image>("PopUpPicture").sprite.name);
            Assert.Contains("play animaion...", Printed());
            Run("Mission2.OpenMission");
            // Mission 2 is above the single unlocked mission, so the pop-up reads LOCKED and hides
            // the play button.
            Assert.Equal("LOCKED", TextOf("PopUpTitle"));
            Assert.False(Shown("PlayButton"));
        }

        [Fact]
        public void MissionPlay_StoresMissionShowsLoadingWithAdAndLoadsGameplay()
        {
            OpenModes(3);
            Run("Mission3.OpenMission");
            // Play is called directly on the MissionSelection component. It stores the mission and
            // shows the loading screen, the ad line is logged before the analytics event, and the
            // next frame replaces the menu with gameplay.
            Get<MissionSelection>("ModeScreen").OnPlayButtonClick();
            Assert.Equal(3, PlayerPrefs.GetInt("CurrentMission"));
            Assert.True(Shown("LoadingScreen"));
            Assert.Matches("(?s)Unity Ads: would show the default ad.*Analytics: Loading GamePlay", Printed());
            Host.RunFrame();
            Assert.NotNull(Find("GameController"));
            Assert.Null(Find("MainMenu"));
        }

        [Theory]
        [InlineData(15, "Map 1-15", "Map 16-30")]
        [InlineData(16, "Map 16-30", "Map 1-15")]
        public void LoadLevelAdditive_AddsTheMapOfTheMissionsSet(int mission, string map, string other)
        {
            // Mission 15 gets the first map and 16 the second, which tests the set boundary. The
            // map is added next to GameController.
            Run("MainMenu.OnLoadLevelAditive " + mission);
            Assert.NotNull(Find("GameController"));
            Assert.NotNull(Find(map));
            Assert.Null(Find(other));
        }
    }
}
