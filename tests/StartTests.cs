/*
 * Checks the command runner the other tests use. Numeric arguments reach a matching overload, a
 * non-convertible argument is refused with a message, and "look" prints visible objects with their
 * sprite or the fader's alpha.
 */
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void Commands_TakeTheOverloadThatConvertsRefuseBadArgumentsAndLookShowsPicturesAndFades()
        {
            Run("AdsManager.LoadScene 1");
            Assert.NotNull(Find("GameController"));
            Run("AdsManager.LoadScene 0");
            Assert.True(Shown("MainScreen"));
            Printed();
            Run("MainMenu.OnModeClick abc");
            // "abc" cannot convert, so the refusal message is the only output since the last
            // Printed call.
            Assert.Equal("No method OnModeClick with 1 argument(s) on MainMenu\n", Printed());
            Run("MainMenu.OnModeClick 1", "wait 1.1", "Mission1.OpenMission", "look");
            Assert.Contains("PopUpPicture [sprite Mission1Sprite]\n", Printed());
            Run("MainMenu.OnSetingsButtonClick", "wait 0.5", "look");
            Assert.Matches(@"Fader \[alpha 0\.[1-9]\d\]", Printed());
        }
    }
}
