/*
 * Checks the main menu scene through its controller's handlers. Each test either restarts the
 * scene with chosen PlayerPrefs and inspector flags, or drives handlers and waits as text commands
 * passed to Run. It then reads back screen visibility, label texts, stored prefs and the printed
 * log. A bare Printed() call is used to drop the output gathered so far, so that a later check
 * sees only what the following commands print.
 */
using System.Linq;
using System.Reflection;
using Example;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        // A new app start, with the inspector flags set.
        static void Restart(bool resetAll = false, bool unlockAll = false)
        {
            // BuildMainMenu is a non-public static method on Scenes, so it is fetched by
            // reflection and invoked with a null target and no arguments.
            MethodInfo build = typeof(Scenes).GetMethod("BuildMainMenu", BindingFlags.NonPublic | BindingFlags.Static);
            // The scene is registered again under index 0 so that the load below uses it. The two
            // flags are set after the build and before the frame that runs the menu's start-up,
            // which is when they take effect.
            Host.RegisterScene(0, "MainMenu", () =>
            {
                build.Invoke(null, null);
                Get<MainMenuController>("MainMenu").isResetAll = resetAll;
                Get<MainMenuController>("MainMenu").unlockAll = unlockAll;
            });
            SceneManager.LoadScene(0);
            Host.RunFrame();
        }

        /// <summary>
        /// Joins the cash and gold labels with a space, e.g. "100 10" for a first start with
        /// nothing stored.
        /// </summary>
        static string Totals() => TextOf("Cash") + " " + TextOf("Gold");

        [Fact]
        public void MenuStart_ShowsStoredTotalsMusicAndBanner()
        {
            // The (?s) flag lets .* cross newlines, so the pattern only requires the music line,
            // the banner line and the analytics event to appear in that order.
            Assert.Matches(@"(?s)Playing MainMenuClip \(volume 1\).*banner admob-banner shown.*Analytics: Main Menu\.\.", Printed());
            Assert.Equal("100 10", Totals());
            PlayerPrefs.SetInt("TotalCash", 250);
            PlayerPrefs.SetInt("TotalGold", 7);
            // The new totals appear only after a restart, so the labels are filled from
            // PlayerPrefs when the menu starts.
            Restart();
            Assert.Equal("250 7", Totals());
        }

        /// <summary>
        /// Rows trace the pop-up counter. A count of 2 with RemoveAds empty shows the dialog and
        /// resets the counter to 0. A count of 1 shows nothing and leaves 1. RemoveAds set to
        /// "true" suppresses the dialog and leaves 2.
        /// </summary>
        [Theory]
        [InlineData(2, "", true, 0)]
        [InlineData(1, "", false, 1)]
        [InlineData(2, "true", false, 2)]
        public void MenuStart_RemoveAdsPopUpFromCountTwoUnlessRemoved(int count, string removed, bool shown, int left)
        {
            PlayerPrefs.SetInt("RemoveAdsPopUp", count);
            PlayerPrefs.SetString("RemoveAds", removed);
            Restart();
            // The dialog is instantiated from a prefab, hence the "(Clone)" suffix Unity gives to
            // copies.
            Assert.Equal(shown, Find("DialogBox(Clone)") != null);
            Assert.Equal(left, PlayerPrefs.GetInt("RemoveAdsPopUp"));
        }

        [Fact]
        public void MenuStart_ResetAllClearsPrefsAndUnlockAllOpensMissionsWithCash()
        {
            PlayerPrefs.SetInt("TotalCash", 500);
            // With resetAll the label still shows 500 while the stored key is gone, so it reads
            // back as the -1 default.
            Restart(resetAll: true);
            Assert.Equal("500", TextOf("Cash"));
            Assert.Equal(-1, PlayerPrefs.GetInt("TotalCash", -1));
            // The prefs were wiped by the previous start, so the cash falls back to 100 and
            // unlockAll adds 90000 to reach 90100. UnlockedMission becomes 30, the last of the two
            // sets of fifteen.
            Restart(unlockAll: true);
            Assert.Equal("90100", TextOf("Cash"));
            Assert.Equal(30, PlayerPrefs.GetInt("UnlockedMission"));
        }

        [Theory]
        [InlineData("OnNewGameButtonClick", "StoreScreen", "MainScreen", "-banner hidden")]
        [InlineData("OnStoreButtonClick", "StoreScreen", "MainScreen", "ClickClip")]
        [InlineData("OnMissionButtonClick", "ModeScreen", "MainScreen", "ClickClip")]
        [InlineData("OnMenuButtonClick", "MainScreen", "ExitScreen", "")]
        [InlineData("OnSetingsButtonClick", "SettingsScreen", "MainScreen", "Chartboost: would")]
        [InlineData("OnMoreGameClick", "MoreGamesScreen", "MainScreen", "More Games")]
        [InlineData("OnExitButtonClick", "ExitScreen", "MainScreen", "Chartboost: would")]
        [InlineData("OnModeClick 1", "Missions1-15", "ModeScreen", "")]
        [InlineData("OnModeClick 2", "Missions16-30", "ModeScreen", "")]
        public void ScreenChanges_EachButtonSwapsScreensBehindTheFadeWithItsAd(string button, string shows, string hides, string printed)
        {
            // The target screen is hidden and the source screen shown first, so the swap is
            // visible whatever the starting state.
            Find(shows).SetActive(false);
            Find(hides).SetActive(true);
            // Half a second in, the fader is still over 0.3 alpha and the target screen is not yet
            // up. After 1.1 s in total, the swap is done.
            Run("MainMenu." + button, "wait 0.5");
            Assert.True(Get<Image>("Fader").color.a > 0.3f);
            Assert.False(Shown(shows));
            Run("wait 0.6");
            Assert.True(Shown(shows));
            Assert.False(Shown(hides));
            Assert.Contains(printed, Printed());
        }

        [Fact]
        public void ExitYes_Quits()
        {
            Run("MainMenu.OnExitYesButtonClick");
            Assert.True(Host.QuitRequested);
        }

        [Theory]
        [InlineData("", "ExitScreen", "MainScreen", "Exit")]
        [InlineData("MainMenu.OnNewGameButtonClick", "MainScreen", "StoreScreen", "Main")]
        [InlineData("MainMenu.OnNewGameButtonClick;wait 1;StoreScreen.PlayButton", "StoreScreen", "ModeScreen", "Store")]
        [InlineData("MainMenu.OnModeClick 1", "ModeScreen", "Missions1-15", "Mode")]
        [InlineData("MainMenu.OnModeClick 2", "ModeScreen", "Missions16-30", "Mode")]
        [InlineData("MainMenu.OnSetingsButtonClick", "MainScreen", "SettingsScreen", "Main")]
        [InlineData("MainMenu.OnMoreGameClick", "MainScreen", "MoreGamesScreen", "Main")]
        public void BackButton_ShowsAndHidesTheScreensOfEachMenu(string open, string shows, string hides, string next)
        {
            // open can chain several commands with ';'. The empty row starts from the menu as
            // loaded, where Back opens the exit screen.
            Run(open.Split(';'));
            Run("wait 1.1");
            // StoreView is forced on so that the check can tell whether Back hides it. It is
            // hidden only when Back leaves the store screen.
            Find("StoreView").SetActive(true);
            Printed();
            Run("MainMenu.OnBackButtonClick", "wait 1.1");
            Assert.True(Shown(shows));
            Assert.False(Shown(hides));
            // CurrentMenu names the menu now shown; e.g. Back from Missions1-15 shows ModeScreen
            // and sets "Mode".
            Assert.Equal(next, Get<MainMenuController>("MainMenu").CurrentMenu);
            Assert.Equal(hides != "StoreScreen", Shown("StoreView"));
            // Only Back into the exit screen prints the interstitial line.
            Assert.Equal(next == "Exit", Printed().Contains("Chartboost: would show"));
        }

        [Fact]
        public void SettingsSliders_ChangeAndKeepVolumesAndSensitivityForTheNextStart()
        {
            Run("SoundSlider.value 0.4", "MainMenu.OnSoundVolumeChange", "MusicSlider.value 0.5", "MainMenu.OnMusicVolumeChange",
                "SensitivitySlider.value 3", "MainMenu.OnSensitivityValueChange");
            // The menu's sound source follows the music slider (0.5), not the sound slider.
            Assert.Equal(0.5f, Get<AudioSource>("SoundController").volume);
            // After a restart all three slider values are restored, and the menu music starts at
            // the stored 0.5.
            Restart();
            Assert.Equal(new[] { 0.4f, 0.5f, 3f }, new[] { "SoundSlider", "MusicSlider", "SensitivitySlider" }.Select(s => Get<Slider>(s).value));
            Assert.Contains("Playing MainMenuClip (volume 0.5)", Printed());
        }

        [Fact]
        public void Links_OpenStorePageGamesHelpAndNews()
        {
            Run("MainMenu.OnRateUsButtonClick", "MainMenu.GooglePlayGames", "MainMenu.HelpCenter", "MainMenu.NewsAndUpdates");
            // The log ends with four URL lines: the store page, a developer page, and the same
            // site twice for help and news.
            Assert.EndsWith("URL: https://play.google.com/store/apps/details?id=com.example.game\nOpen URL: https://play.google.com/store/apps/"
                + "developer?id=Sample%20Developer&hl=en\nOpen URL: http://www.studio.example/\nOpen URL: http://www.studio.example/\n", Printed());
        }

        /// <summary>
        /// Finished adds 5 gold in the menu and 100 cash in the store, while Skipped and Failed add
        /// nothing. In every row, the second pair of calls, with no answer set, completes and adds
        /// 100 cash and 5 gold.
        /// </summary>
        [Theory]
        [InlineData(ShowResult.Finished, "200 15", "300 20")]
        [InlineData(ShowResult.Skipped, "100 10", "200 15")]
        [InlineData(ShowResult.Failed, "100 10", "200 15")]
        public void WatchVideo_FiveGoldInMenuHundredCashInStoreOnlyWhenCompleted(ShowResult result, string first, string then)
        {
            // The answer is set again before the store call, because each show uses up the value
            // set before it.
            Advertisement.answer = result;
            Run("MainMenu.OnWatchVideoClick");
            Advertisement.answer = result;
            Run("StoreScreen.OnWatchVideoButtonClick");
            Assert.Equal(first, Totals());
            Run("MainMenu.OnWatchVideoClick", "StoreScreen.OnWatchVideoButtonClick");
            Assert.Equal(then, Totals());
            Assert.Contains("Analytics: watch Video {Cash: 100}", Printed());
        }

        [Fact]
        public void RemoveAds_UnpaidUnlocksNothingPaidStopsEveryAd()
        {
            // Without PayNextPurchase, the purchase is logged as not paid and RemoveAds stays
            // empty.
            Run("MainMenu.OnRemoveAdsButtonClick remove_ads");
            Assert.Contains("purchase of remove_ads not paid", Printed());
            Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
            // Once the sku is marked paid, the pop-up's positive button buys it, stores "true" and
            // retitles the dialog "Purchased".
            OpenIAB.PayNextPurchase("remove_ads");
            Run("AdsManager.ShowRemoveAdsPopUp", "DialogBox(Clone).OnPositiveButtonClick");
            Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
            Assert.Equal("Purchased", TextOf("Heading"));
            Printed();
            // After the dialog closes, settings, loading and the pop-up request print no ad line
            // and open no dialog.
            Run("DialogBox(Clone).OnPositiveButtonClick", "MainMenu.OnSetingsButtonClick", "AdsManager.OnLoading", "AdsManager.ShowRemoveAdsPopUp");
            Assert.DoesNotContain("would show", Printed());
            Assert.Null(Find("DialogBox(Clone)"));
        }
    }
}
