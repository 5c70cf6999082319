/*
 * Tests AdsManager by typing commands into the game and reading back what the ad networks, billing
 * and analytics print. Each test starts from the fresh world that GameTest builds. Network
 * readiness is set through the static fields Advertisement.noFill, Chartboost.noFill and
 * Advertisement.answer. Printed() returns the output since its last call and then clears it, so
 * each check sees only its own lines. Callbacks that an outside SDK would fire are reached by
 * reflection through Callback.
 */
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
    public class AdsTests : GameTest
    {
        [Fact]
        public void AdsStart_StartsEveryNetworkAndBillingAndTogglesBanner()
        {
            // One regex checks the start-up order: Unity Ads, Chartboost, the AdMob banner, then
            // OpenIAB billing. The (?s) flag lets .* run across line breaks.
            Assert.Matches("(?s)Unity Ads.*Chartboost: started.*AdMob: initialized.*banner admob-banner loaded.*OpenIAB: initialized", Printed());
            Run("AdsManager.HideBanner", "AdsManager.ShowBanner");
            // Hiding and then showing must print exactly these two lines in a row, with nothing
            // between them.
            Assert.Matches("banner admob-banner hidden\nAdMob: banner admob-banner shown", Printed());
        }

        // Ready: all, no Unity Ads, no Chartboost, neither; then RemoveAds. Shown: U, C, A(dMob), -.
        [Theory]
        [InlineData("OnLoading", "UCUA-")]
        [InlineData("OnHomeButton", "UCUA-")]
        [InlineData("OnNextButton", "UCUA-")]
        [InlineData("OnReplayButton", "UCUA-")]
        [InlineData("OnGamePause", "UCUA-")]
        [InlineData("OnGameComplete", "UCUA-")]
        [InlineData("OnGameFail", "CCUA-")]
        [InlineData("OnMoreGames", "CCU--")]
        [InlineData("OnExitScreen", "CCU--")]
        [InlineData("OnSettingsScreen", "CCU--")]
        public void Placement_ShowsTheFirstReadyNetworkOfItsOrder(string placement, string expected)
        {
            // Worked example for OnGameFail, expected CCUA-. With all ready, Chartboost shows.
            // With Unity Ads empty, it is still Chartboost. With Chartboost empty, it falls to
            // Unity Ads. With both empty, it falls to AdMob. With RemoveAds set, nothing shows. A
            // - in fourth place means that placement has no AdMob fallback.
            string seen = "";
            foreach (string state in new[] { "", "U", "C", "UC", "R" })
            {
                // In state R both networks are ready, so a missing ad can only come from the
                // RemoveAds flag.
                Advertisement.noFill = state.Contains("U");
                Chartboost.noFill = state.Contains("C");
                PlayerPrefs.SetString("RemoveAds", state == "R" ? "true" : "");
                // Clears earlier output so that only this placement's lines are classified.
                Printed();
                Run("AdsManager." + placement);
                string shown = Printed();
                // Checked in the order Unity Ads, Chartboost, AdMob. If several lines were
                // printed, the first match in that order decides the letter.
                seen += shown.Contains("Unity Ads: would") ? "U" : shown.Contains("Chartboost: would") ? "C" : shown.Contains("AdMob: would") ? "A" : "-";
            }
            Assert.Equal(expected, seen);
        }

        [Fact]
        public void RewardedVideo_EachNetworkReportsItsResultWithTheAskedReward()
        {
            var results = new List<string>();
            AdsManager.Instance.OnRewardedVideoCallBack += (result, type, value) => results.Add(result + " " + type + " " + value);
            // The expected list shows the Skipped answer only on the first Unity Ads result; the
            // second one completes.
            Advertisement.answer = ShowResult.Skipped;
            Run("AdsManager.ShowUnityAds_RewardedVideo Gold 5", "AdsManager.ShowUnityAds_RewardedVideo Gold 6",
                "AdsManager.ShowAdmobRewardedVideo Cash 100", "AdsManager.ShowAdmobRewardedVideo Cash 101", "AdsManager.ShowChartBoost_RewardedVideo Gold 7");
            // With Chartboost empty, the request fails at once with the asked Cash 8. A later
            // dismiss, fired as the SDK would, reports Skipped with that same reward.
            Chartboost.noFill = true;
            Run("AdsManager.ShowChartBoost_RewardedVideo Cash 8");
            Chartboost.noFill = false;
            Callback(AdsManager.Instance, "didDismissRewardedVideo", CBLocation.Default);
            Assert.Equal(new[] { "Skipped Gold 5", "Completed Gold 6", "Completed Cash 100", "Completed Cash 101", "Completed Gold 7", "Failed Cash 8", "Skipped Cash 8" }, results);
        }

        [Fact]
        public void PopUps_RateUsUntilRatedAndRemoveAdsWithTheirButtons()
        {
            Run("AdsManager.ShowRateUsPopUp");
            Assert.Equal("Will you Rate Us? Yes No", TextOf("Heading") + " " + TextOf("Yes") + " " + TextOf("No"));
            // The Yes click stores RateUsClicked and opens the store page. Asking again afterwards
            // must create no dialog.
            Run("DialogBox(Clone).OnPositiveButtonClick", "AdsManager.ShowRateUsPopUp");
            Assert.Equal("true", PlayerPrefs.GetString("RateUsClicked"));
            Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.game", Printed());
            Assert.Null(Find("DialogBox(Clone)"));
            Run("AdsManager.ShowRemoveAdsPopUp");
            Assert.Equal("Want to remove ads?", TextOf("Heading"));
            // The No button only closes the dialog and starts no purchase.
            Run("DialogBox(Clone).OnNegativeButtonClick");
            Assert.Null(Find("DialogBox(Clone)"));
            Assert.DoesNotContain("purchase of", Printed());
        }

        [Theory]
        [InlineData("", "Tip", false)]
        [InlineData("Back", "", false)]
        [InlineData("Back", "Tip", true)]
        public void ShowPopUp_FormFollowsTheGivenTexts(string negative, string instruction, bool negativeShown)
        {
            // Each text is quoted, so an empty one is still passed as its own argument.
            Run("AdsManager.ShowPopUp Info Head Ok \"" + negative + "\" \"" + instruction + "\"");
            Assert.Equal("Head Ok " + instruction, TextOf("Heading") + " " + TextOf("Yes") + " " + TextOf("Instruction"));
            // Across the rows, the No button appears only when both a negative text and an
            // instruction are given.
            Assert.Equal(negativeShown, Shown("No"));
        }

        [Theory]
        [InlineData("GamePlay")]
        [InlineData(1)]
        public void LoadScene_PutsLoadingUnderTheCanvasThenLoads(object scene)
        {
            // Both overloads are exercised, and index 1 and the name GamePlay must reach the same
            // scene, the one holding GameController.
            if (scene is int index)
                AdsManager.Instance.LoadScene(index);
            else
                AdsManager.Instance.LoadScene((string)scene);
            // The loading panel is parented under MainMenu at once. The scene itself only changes
            // on the next frame, because SceneManager queues the load.
            Assert.Equal(Find("MainMenu").transform, Find("LoadingPanel(Clone)").transform.parent);
            Host.RunFrame();
            Assert.NotNull(Find("GameController"));
        }

        [Fact]
        public void Analytics_EventsArePrintedWithTheirData()
        {
            // The name is quoted because it holds a space. Parameters print as {Key: value, ...},
            // here Gold then Gun.
            Run("AdsManager.SetEvent \"Level Up\"");
            AdsManager.Instance.SetEventWithParam("Shop", new Dictionary<string, object> { { "Gold", 5 }, { "Gun", "SMG" } });
            Assert.Matches("Analytics: Level Up\nAnalytics: Shop {Gold: 5, Gun: SMG}", Printed());
        }
    }
}
