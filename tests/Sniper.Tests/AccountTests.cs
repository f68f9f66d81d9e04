using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>Profile, settings, securing and recovering the account, the main menu's
    /// pop-ups, notifications and analytics.</summary>
    public class AccountTests
    {
        // to the home page, then escape closes the pop-ups of a first arrival: the rank award, then the gift pack
        const string Home = "wait 0.3; click BtnTutorial; wait 6; screen; key Escape; wait 1; screen; key Escape; wait 1; ";
        const string EmailCode = "expect code (\\d{6}) for eu_third_type_mail ";

        [Fact]
        public void ProfileRefusesANameWithASpaceThenRenamesAndChangesTheAvatar()
        {
            string output = Session.Run(Home + "click InfoBtn; wait 2; click ProfileBtn; wait 2; type NameEditor Sniper 1; click OkBtn; "
                + "wait 1; screen; click BtnYes; wait 1; click Child0(Clone)#3; wait 1; type UI Root/UIPlayerProfile(Clone)/Adapte_S/Container/UnderArea/NameEditor Hunter7; click OkBtn; wait 2; "
                + "click CrossBtn; wait 1; screen");
            string[] screens = output.Split("== ");
            Assert.Contains("HintInfo_1: Use only letters and digits.", screens[3]);
            Assert.Single(Regex.Matches(output, "MSG_UPDATE_BASE_INFO_REQUEST"));
            Assert.Contains("PlayerInfo/PlayerName: Hunter7", screens[4]);
            Assert.Contains("AvatarNodeSc/Avatar: Avatar_3", screens[4]);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void SettingsAreKeptNotificationsReachThePlatformAndManagersLogAnalytics()
        {
            string data = Session.NewFolder(), serverData = Session.NewFolder();
            string first = Session.Run(Home + "click SetBtn; wait 2; press UI Root/UISet(Clone)/Adapte_S/Container/SetArea/MusicCell/MusicSlider 600 300; move 560 300; release; "
                + "press SoundSlider 600 300; move 500 300; release; click NoticeBtn; click VibratorBtn; wait 0.5", data, serverData);
            string second = Session.Run(Home + "click SetBtn; wait 2; screen; click NoticeBtn; click VibratorBtn; wait 0.5; screen", data, serverData);

            Assert.Contains("[Platform] SetNotificationStatus False", first);
            Assert.Contains("[Platform] SetNotificationAlarm (clear)", first);
            string settings = second.Split("== ")[3];
            Assert.Contains("MusicVal: 60%", settings);
            Assert.Contains("SoundVal: 0%", settings);
            Assert.Contains("noticeSwitchLabel: ON", second);          // switched back on: it was kept off
            Assert.Contains("vibratorSwitchLabel: ON", second);
            // on quitting, the alarms: the login days, free coins (5) and the season's rank reward (12), all ahead
            string alarms = Regex.Match(second, @"SetNotificationAlarm (\S+)").Groups[1].Value;
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var times = alarms.TrimEnd('#').Split('#').Select(a => a.Split(',')).ToDictionary(a => a[0], a => long.Parse(a[1]));
            Assert.Contains("5", times.Keys);
            Assert.Contains("12", times.Keys);
            Assert.All(times.Values, t => Assert.True(t > now));
            // with the day's free coins collected, the free crate (10) in their place
            string third = Session.Run(Home + "click BG/StoreBtn; wait 3; click CardStoreSpecialOffer 1/BtnBuy; wait 2", data, serverData);
            alarms = Regex.Match(third, @"SetNotificationAlarm (\S+)").Groups[1].Value;
            Assert.Contains("#10,", alarms);
            Assert.DoesNotContain("#5,", alarms);
            Assert.Contains("[Platform] Flurry Arsenal/Unlock_Gun/", first);
            Assert.Contains("[Platform] Flurry SuperSale/Pop_Show/", first);
        }

        [Fact]
        public void SecureByEmailWithItsCodeCollectTheRewardThenRecoverOnAFreshStartWithThePopUpsInOrder()
        {
            string serverData = Session.NewFolder();
            string link = Session.Run(Home + "click SetBtn; wait 2; click BtnLinkAccount; wait 2; click BtnAddYourEmail; wait 2; "
                + "type Input_EmialAddress bad@address; click BtnSendEmail; wait 1; screen; click BtnYes; wait 1; "
                + "type Input_EmialAddress me@example.com; click BtnSendEmail; wait 2; type Input_VertCode 000000; click BtnSecureYourAccount; "
                + "wait 1; screen; click BtnYes; wait 1; " + EmailCode + "me@example.com; type Input_VertCode {0}; click BtnSecureYourAccount; "
                + "wait 2; screen; click Social/SocialBtn; wait 2; click BtnCollect; wait 2; screen", null, serverData);
            string[] screens = link.Split("== ");
            Assert.Contains("HintInfo_1: Please enter a valid email address.", screens[3]);
            Assert.Contains("HintInfo_1: Please enter the 6-digit code.", screens[4]);
            Assert.Contains("HandleLinkThirdAccountResponse ErrThirdAccountTokenInvalid", link);
            Assert.Contains("[UISecuredSuccess]", screens[5]);
            Assert.Contains("Cash/Label: 50", screens[5]);
            Assert.Contains("Cash/Label: 70", screens[6]);
            string id = Regex.Match(link, @"startlogin: id=(\d+)").Groups[1].Value;

            string recover = Session.Run(Home + "click SetBtn; wait 2; click BtnRecoverAccount; wait 2; click BtnRecoverWithEmail; wait 2; "
                + "type Input_EmialAddress me@example.com; click BtnSendEmail; wait 2; " + EmailCode + "me@example.com; "
                + "type Input_VertCode {0}; click BtnSecureYourAccount; wait 2; click BtnContinue; wait 8; screen; key Escape; wait 1; "
                + "screen; key Escape; wait 2; screen; key Escape; wait 1; screen", null, serverData);
            screens = recover.Split("== ");
            Assert.Contains("startlogin: id=" + id, recover.Substring(recover.IndexOf("ReloadGame")));
            // each arrival: the rank award, then the gift pack; from the second on, then the daily bonus
            string[] expected = { "[UIRankAward]", "[UISuperSale]", "[UIRankAward]", "[UISuperSale]", "[UIFreeBonus]" };
            for (int i = 0; i < expected.Length; i++) Assert.Contains(expected[i], screens[i + 1]);
            Assert.DoesNotContain("[UIFreeBonus]", screens[6]);
            Assert.DoesNotContain("[UISuperSale]", screens[6]);
        }

        [Fact]
        public void SecureByPhoneOfFiveToTwelveDigitsAndFacebookNotSignedIn()
        {
            string output = Session.Run(Home + "click SetBtn; wait 2; click BtnLinkAccount; wait 2; click BtnAddYourFacebook; wait 1; screen; "
                + "click BtnYes; wait 1; click BtnAddYourPhone; wait 2; type Input_MobileMumber 1234567890123; click BtnSendSms; wait 1; screen; "
                + "click BtnYes; wait 1; type Input_MobileMumber 5551234; click BtnSendSms; wait 2; "
                + "expect code (\\d{6}) for eu_third_type_phone \\+15551234; type Input_VertCode {0}; click BtnSecureYourAccount; wait 2; screen");
            string[] screens = output.Split("== ");
            Assert.Contains("[Platform] FacebookLink: not signed in", output);
            Assert.Contains("HintInfo_1: Link Facebook to secure your account.", screens[3]);
            Assert.Contains("HintInfo_1: Please enter a mobile number of 5 to 12 digits.", screens[4]);
            Assert.Contains("HandleLinkThirdAccountResponse Ok", output);
            Assert.Contains("[UISecuredSuccess]", screens[5]);
        }
    }
}
