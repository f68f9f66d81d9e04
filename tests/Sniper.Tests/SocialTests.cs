using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Sniper.ProtoBuf;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>Mail, leaderboards, achievements, the daily login bonus and video rewards.</summary>
    public class SocialTests
    {
        const string ToHomePage = "wait 0.3; click BtnTutorial; wait 6; ";

        [Fact]
        public void MailIsReadCollectedAndDeleted()
        {
            string serverData = Session.NewFolder();
            string output = Session.Run(ToHomePage + "click Social/SocialBtn; wait 3; screen; "
                + "click Grid/1; wait 2; click UIMailWindow(Clone)/Adapte_S/Container/Title Anchor/CrossBtn; wait 2; "
                + "click Grid/2; wait 2; screen; click BtnCollect; wait 2; screen; click BtnConfirm; wait 2; click BtnDelete; wait 2; screen",
                null, serverData);
            string[] screens = output.Split("== ");
            Assert.Contains("Subject: Season news", screens[1]);
            Assert.Contains("Subject: A gift from the armoury", screens[1]);
            Assert.Contains("Subject: Welcome, sniper!", screens[1]);
            Assert.Contains("LabMailSubject: Welcome, sniper!", screens[2]);
            Assert.Contains("GoodsNum: x200", screens[2]);
            Assert.Contains("Coin/Label: 1000", screens[2]);
            Assert.Contains("Coin/Label: 1200", screens[3]);
            Assert.Contains("Subject: A gift from the armoury", screens[4]);
            Assert.DoesNotContain("Welcome, sniper!", screens[4]);
            Assert.DoesNotContain("Exception", output);
            // the mail opened and closed is read on the server (State.MailState.mail_state_read)
            JsonElement account = JsonDocument.Parse(File.ReadAllText(Path.Combine(serverData, "records.json")))
                .RootElement.GetProperty("ById").EnumerateObject().Single().Value;
            JsonElement gift = account.GetProperty("Mails").EnumerateArray().Single(m => m.GetProperty("Subject").GetString() == "A gift from the armoury");
            Assert.Equal(1, gift.GetProperty("State").GetInt32());
        }

        [Fact]
        public void LeaderboardListsThePlayersWithTheOwnRowAndTheLeagueAndAwardLists()
        {
            string output = Session.Run(ToHomePage + "key Escape; wait 1; key Escape; wait 1; click BG/SocialBtn; wait 2; screen; "
                + "click BtnRankLeagueInfo; wait 2; click Title Anchor/CrossBtn; wait 2; click UI Root/UIRankLeague(Clone); click BtnRankLeagueInfo; wait 2; screen; "
                + "click AwardBtn; wait 2; screen; key Escape; wait 2; click Grid/0/Bubble/LadderInfo/gClickLadder; wait 3; screen");
            string[] screens = output.Split("== ");
            Assert.Contains("Grid/0/Bubble/LadderInfo/Ladder/ID: Hawkeye", screens[1]);
            Assert.Matches(@"RankContainer/You/Ladder/ID: Guest\d+", screens[1]);
            Assert.Contains("RankContainer/You/Ladder/Rank: 11", screens[1]);
            Assert.Contains("CardLeagueInfo/Container/RankRange: No.1\n", screens[2]);
            Assert.Contains("RankRange: No.11~100", screens[2]);
            Assert.Contains("[UICrateInfo]", screens[3]);
            Assert.Contains("Time/TimeTitle: Season ends in", screens[3]);
            Assert.Contains("Info 5/Score: 0.00%", screens[4]);      // a bot's profile: no shots, no bull's-eye rate
            Assert.Contains("Info 6/Score: 0.00\n", screens[4]);
            Assert.Contains("no object UI Root/UIRankLeague(Clone)", output);   // the closed league is gone, not kept hidden
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void StageStarsCompleteAMissionWhoseClaimAddsItsRewardAndShowsTheNextWhileAnUncompletedOneCannotBeClaimed()
        {
            string output = Session.Run(Touches.Stage1 + Touches.Hit + Touches.Hit + Touches.Hit + Touches.Hit + Touches.Hit
                + "click LeaveBtn; wait 4; click BG/HomeBtn; wait 2; click PlayerInfo/InfoBtn; wait 2; click AchBtn; wait 3; screen; "
                + "click Grid/1/Cell/CardMission/Container/ClaimBtn; wait 2; click Grid/0/Cell/CardMission/Container/ClaimBtn; wait 3; screen");
            string[] screens = Touches.Screens(output);
            Assert.Contains("Grid/0/Cell/CardMission/Container/MissionSplit/MissionName: Marksman I\n", screens[1]);
            Assert.Contains("Grid/0/Cell/CardMission/Container/MissionSplit/MissonProgress/ProgressNumber: 3/3", screens[1]);
            Assert.Contains("Grid/0/Cell/CardMission/Container/ClaimBtn\n", screens[1]);
            Assert.Contains("Grid/1/Cell/CardMission/Container/MissionSplit/MissionName: Winner I", screens[1]);
            Assert.Contains("Grid/1/Cell/CardMission/Container/MissionSplit/MissonProgress/ProgressNumber: 0/1", screens[1]);
            Assert.Contains("Grid/1/Cell/CardMission/Container/ClaimBtn (inactive)", screens[1]);
            Assert.Contains("Coin/Label: 1000", screens[1]);
            Assert.Single(Regex.Matches(output, "request 32 MSG_GET_ACH_REWARD_REQUEST"));
            Assert.Contains("Coin/Label: 1100", screens[2]);
            Assert.Contains("MissionName: Marksman II", screens[2]);
            Assert.Contains("ProgressNumber: 3/30", screens[2]);
            Assert.DoesNotContain("Marksman I\n", screens[2]);
        }

        [Fact]
        public void DailyBonusIsClaimedOnceAndVideosAreNotReady()
        {
            string output = Session.Run(ToHomePage + "click DailyBonusBtn; wait 2; screen; click BtnClaim; wait 3; click BtnConfirm; wait 2; "
                + "click DailyBonusBtn; wait 2; click Tab 1; wait 2; screen; click BtnClaim; wait 2; click Tab 2; wait 2; screen");
            string[] screens = output.Split("== ");
            // the week's first card is what the claim gives
            Assert.Contains("DailyBonus/Cell 1/CardDailyBonus/Child0/GoodsNum: x100", screens[1]);
            Assert.Contains("DailyBonus/Cell 1/CardDailyBonus/Child0/DayFloor/Day: Day 1", screens[1]);
            Assert.Matches(@"Cell 21/BtnClaim\n", screens[1]);
            Assert.Contains("Cell 22/BtnAdDouble (inactive)", screens[1]);
            Assert.Contains("Coin/Label: 1000", screens[1]);
            Assert.Contains("Coin/Label: 1100", screens[2]);
            Assert.Contains("Cell 21/BtnClaim (inactive)", screens[2]);
            Assert.Single(Regex.Matches(output, "request 30 MSG_GET_DAILY_LOGIN_REWARD_REQUEST"));
            Assert.Equal(3, Regex.Matches(screens[3], @"CardVideoReward/Container/BtnWatchVideo \(inactive\)").Count);
            Assert.Contains("InfosMoney/Name: Free Coins", screens[3]);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ClaimableMissionsComeFirstAndAClaimedOneGivesWayToTheNextOfItsChain()
        {
            var data = new PlayerComData();
            data.UpdateGetAchStatusResponse(CCGetAchStatusResponse.CreateBuilder().AddAchStates(Ach(1, false)).AddAchStates(Ach(4, false))
                .AddAchStates(Ach(6, true)).AddAchStates(Ach(7, false, State.AchState.Effective)).Build());
            Assert.Equal(new[] { 6, 1, 4 }, data.AchIdStates);
            data.SetAchReward(6, 7);     // what CardMission does on a claim, with AchCfg's m_NextId
            Assert.Equal(new[] { 7, 1, 4 }, data.AchIdStates);
            Assert.True(data.GetAchStateItem(6).m_Rewarded);
        }

        static CCAchState Ach(int id, bool completed, State.AchState state = State.AchState.Visual) =>
            CCAchState.CreateBuilder().SetId(id).SetProgress(completed ? 3 : 0).SetCompleted(completed).SetRewarded(false).SetState((int)state).Build();
    }
}
