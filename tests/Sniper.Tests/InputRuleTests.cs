using Sniper.Mgr;
using UnityEngine;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>The rules the profile, securing and rating rest on, in this process (the game's shipped tables).</summary>
    [Collection("game data")]
    public class InputRuleTests
    {
        static InputRuleTests()
        {
            PlayerLoop.PersistentDataPath = Session.NewFolder();
            PlayerLoop.LogEnabled = false;
            LoadFileUtil.Offline_LoadFiles();
        }

        [Theory]
        [InlineData("", State.AlterNameState.Null)]
        [InlineData("ABCDEFGHIJKLMNOPQ", State.AlterNameState.TooLong)]
        [InlineData("Guest0104", State.AlterNameState.NoChange)]
        [InlineData("Sniper 1", State.AlterNameState.NonFormat)]
        [InlineData("Sniper_1", State.AlterNameState.NonFormat)]
        [InlineData("Bigshit9", State.AlterNameState.ContainSwearWord)]
        [InlineData("ABCDEFGHIJKLMNOP", State.AlterNameState.Ok)]
        public void NameIsRefusedWhenEmptyLongerThanSixteenNotLettersAndDigitsOrSwearing(string name, State.AlterNameState expected)
        {
            string swearWord = string.Empty;
            Assert.Equal(expected, InputUtil.IsPermitName(name, "Guest0104", ref swearWord));
            Assert.Equal(expected == State.AlterNameState.ContainSwearWord ? "shit" : string.Empty, swearWord);
        }

        [Fact]
        public void EmailPhoneOfFiveToTwelveDigitsAndSixDigitCode()
        {
            Assert.True(InputUtil.IsEmail("me@example.com"));
            Assert.False(InputUtil.IsEmail("bad@address"));
            Assert.False(InputUtil.IsEmail("me.example.com"));
            Assert.True(InputUtil.IsMobilePhone("12345"));
            Assert.True(InputUtil.IsMobilePhone("123456789012"));
            Assert.False(InputUtil.IsMobilePhone("1234"));
            Assert.False(InputUtil.IsMobilePhone("1234567890123"));
            Assert.False(InputUtil.IsMobilePhone("555-1234"));
            Assert.True(InputUtil.IsCode("012345"));
            Assert.False(InputUtil.IsCode("12345"));
            Assert.False(InputUtil.IsCode("12345a"));
        }

        [Fact]
        public void RateShowsAfterThreeWinsTheLastOneAWinUntilShownOrRated()
        {
            GameSetting.TUTORIALSTATE = GameSetting.TutorialState.Close;    // no tutorial under way
            RateMgr rate = RateMgr.Instance;
            ArenaMgr arena = ArenaMgr.Instance;
            arena.OnCompleteGame(true);
            arena.OnCompleteGame(true);
            Assert.False(rate.CanRateShow());
            arena.OnCompleteGame(false);
            arena.OnCompleteGame(true);
            Assert.True(rate.CanRateShow());
            arena.OnCompleteGame(false);
            Assert.False(rate.CanRateShow());
            arena.OnCompleteGame(true);
            rate.SetIsRateShowedState();        // shown today: not again until ten matches on a later day
            Assert.False(rate.CanRateShow());
        }
    }
}
