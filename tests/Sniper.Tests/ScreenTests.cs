using Xunit;

namespace Sniper.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void LoadingScreenButtonAndAPanelOpenedThroughUIMgrAnswerTaps()
        {
            string output = Session.Run("wait 0.3; click BtnTutorial; screen; wait 5; click SetBtn; wait 1; screen", env: new[] { "SNIPER_QUIET", "1" });
            int home = output.IndexOf("== MainUIScene");
            Assert.True(home > 0, output);
            Assert.Contains("[UILoadingLogic]", output.Substring(0, home));
            Assert.Contains("BtnInfo: TUTORIAL OFF", output.Substring(0, home));
            Assert.Contains("[UITopInfo]", output.Substring(home));
            Assert.Contains("[UISet]", output.Substring(home));
            Assert.Contains("MusicVal: 100%", output.Substring(home));
        }

        [Fact]
        public void TheBackKeyOnTheArsenalTabGoesHome()
        {
            string[] s = Touches.Screens(Session.Run("wait 0.3; click BtnTutorial; wait 6; key Escape; key Escape; wait 1; click ArsenalBtn; wait 2; screen; key Escape; wait 2; screen"));
            Assert.Contains("[UIArsenal]", s[1]);
            Assert.DoesNotContain("[UIArsenal]", s[2]);
            Assert.Contains("[UIHomePage]", s[2]);
        }
    }
}
