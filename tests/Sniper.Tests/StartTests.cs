using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>Start and log in, version prompt, play offline, exit.</summary>
    public class StartTests
    {
        const string ToHomePage = "wait 0.3; click BtnTutorial; wait 6; screen";

        [Fact]
        public void FirstStartCreatesAnAccountAndTheSecondLogsInWithItThenEscapeAsksAndQuits()
        {
            string data = Session.NewFolder(), serverData = Session.NewFolder();
            string first = Session.Run(ToHomePage, data, serverData);
            // the first two escapes close the main menu's pop-ups (the rank award, then the gift pack it opens)
            string second = Session.Run(ToHomePage + "; key Escape; wait 1; key Escape; wait 1; key Escape; wait 0.5; screen; key Escape; wait 1; screen",
                data, serverData);

            foreach (string run in new[] { first, second }) {
                Assert.Contains("== MainUIScene", run);
                Assert.Contains("[UIHomePage]", run);
                Assert.Matches(@"TopR/Coin/Label: \d+", run);
                Assert.DoesNotContain("Exception", run);
            }
            Assert.Contains("request 101 MSG_CREATE_ACCOUNT_REQUEST", first);
            Assert.DoesNotContain("MSG_CREATE_ACCOUNT_REQUEST", second);
            string id = Regex.Match(first, @"startlogin: id=(\d+)").Groups[1].Value;
            Assert.NotEmpty(id);
            Assert.Contains("startlogin: id=" + id, second);
            Assert.Contains(Regex.Match(first, @"PlayerName: \S+").Value, second);

            // exit: the first escape shows the prompt, the second quits (the last screen is never printed)
            Assert.Contains("ExitGame/Label: Press back again to exit", second);
            Assert.Equal(2, Regex.Matches(second, "== MainUIScene").Count);
            Assert.Contains("request 12 MSG_QUIT_GAME_REQUEST", second);

            // an account the server does not hold: its refused login brings the network error prompt at once, once
            string refused = Session.Run("wait 4; screen", data, Session.NewFolder());
            Assert.Contains("[UINetWorkError]", refused);
            Assert.Single(Regex.Matches(refused, "request 100 MSG_LOGIN_REQUEST"));
        }

        [Fact]
        public void NewerVersionPromptsAndLaterGoesOn()
        {
            string output = Session.Run("wait 0.3; click BtnTutorial; wait 3; screen; click BtnUpdate; click BtnLater; wait 6; screen",
                null, null, "SNIPER_SERVER_NEW_VERSION", "9.9.9");
            string[] screens = output.Split("== ");
            Assert.Contains("[UIVersionUpdate]", screens[1]);
            Assert.Contains("Container/BtnLater", screens[1]);
            Assert.Contains("HintInfo_1: A new version is available", screens[1]);
            Assert.Contains("[Platform] UpgradeClientVersion", output);
            Assert.Contains("[UIHomePage]", screens[2]);
        }

        [Fact]
        public void WithoutServerPlayOfflineOpensLevelSelect()
        {
            string output = Session.Run("wait 0.3; click BtnTutorial; wait 1.5; screen; click BtnPlayOffline; wait 4; click OfflineBtn; wait 2; screen",
                null, null, "SNIPER_SERVER", "127.0.0.1:" + ClosedPort());
            string[] screens = output.Split("== ");
            Assert.Contains("[UINetWorkError]", screens[1]);
            Assert.Contains("Unable to connect", screens[1]);
            Assert.Contains("Anchor_TopR/BtnPlayOffline", screens[1]);
            Assert.StartsWith("MainUIScene", screens[2]);
            Assert.Contains("[UILevelSelect]", screens[2]);
            Assert.Contains("Offline/BtnReconnect", screens[2]);
        }

        [Fact]
        public void EscapeOnTheLoadingScreenAsksThenQuits()
        {
            // the first escape closes the network error prompt, the next shows the exit prompt, the last quits
            string output = Session.Run("wait 1.5; key Escape; wait 0.3; key Escape; wait 0.3; screen; key Escape; wait 1; screen",
                null, null, "SNIPER_SERVER", "127.0.0.1:" + ClosedPort());
            Assert.Single(Regex.Matches(output, "== LoadingScene"));
            Assert.Contains("ExitGame/Label: Press back again to exit", output);
        }

        static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
