using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Sniper.ProtoBuf;
using UnityEngine;
using Xunit;

namespace Sniper.Tests
{
    /// <summary>The round match and its chat, and the rules they rest on.</summary>
    public class MatchTests
    {
        [Fact]
        public void RoundMatchAgainstTheBotFromMatchRequestToResultAndCoinsAtHome()
        {
            // the first arena's fee, then shots (a press held while aiming) until the result (a shoot-off too); an emoji on the way
            string shots = string.Concat(Enumerable.Repeat("; press CamCtlWidget/CamCtlWidget 400 300; wait 2; release; wait 1.5", 25));
            string output = Session.Run("wait 0.3; click BtnTutorial; wait 6; click BattleBtn; wait 2; "
                + "click Child0/Child0/Container/MatchField/Entrance/BtnEntranceFee; wait 2; screen; wait 10; "
                + "click BtnSocial; click ScrollView Emoji/Grid/Child0; wait 2; screen" + shots + "; expect over: (win|loss|draw); wait 9; screen; "
                + "click BtnLeave; wait 9; screen");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("[UIMatching]", output);
            foreach (string request in new[] { "206 MSG_MATCH", "207 MSG_MATCH_CONFIRM", "208 MSG_MATCH_ACTIVE", "506 MSG_READY", "501 MSG_SHOOT",
                    "504 MSG_CHANGE_TURN", "503 MSG_PLAYER_CHAT", "508 MSG_GAME_RESULT", "510 MSG_LEAVE_ROOM" })
                Assert.Contains("request " + request, output);
            Assert.Matches(@"PlayerRight/SocialContactReceive/ExpressionCell/Expression/IconExpression: emoji_\d\d", output);   // the bot's answer
            if (output.Contains(", still, "))   // a still target: every shot scores, those after the bot's turns too
                Assert.DoesNotContain("do player -1 ", output);
            string result = output.Substring(output.LastIndexOf("[UIGameResult]"));
            string outcome = Regex.Match(result, @"Player(Left|Right)/Winner: WINNER").Groups[1].Value;   // the player is on the left
            int coins = outcome == "Left" ? 1050 : outcome == "Right" ? 950 : 1000;                      // fee 50: both fees, none, back
            Assert.Matches(@"PlayerLeft/Score: \d+", result);
            Assert.Contains("== MainUIScene", result);
            Assert.Contains("TopR/Coin/Label: " + coins, result.Substring(result.IndexOf("== MainUIScene")));
        }

        [Fact]
        public void LeavingAfterTheBackKeyClosedTheLeaveHintSendsOneLeave()
        {
            // pause, LEAVE GAME, the back key closes the hint; pause, LEAVE GAME, Yes: only this Yes leaves
            string output = Session.Run("wait 0.3; click BtnTutorial; wait 6; click BattleBtn; wait 2; "
                + "click Child0/Child0/Container/MatchField/Entrance/BtnEntranceFee; wait 14; "
                + "key Escape; wait 2; click LeaveGameBtn; wait 2; key Escape; wait 2; key Escape; wait 2; click LeaveGameBtn; wait 2; click BtnYes; wait 4; screen");
            Assert.Single(Regex.Matches(output, "request 510 MSG_LEAVE_ROOM"));
            Assert.Contains("[UIGameResult]", output);
        }

        static CCRoomUserData Side(params int[] scores)
        {
            return CCRoomUserData.CreateBuilder().AddRangeScoreList(scores).Build();
        }

        [Fact]
        public void TotalScoreSkipsMissesAndCountsFiveShotsInTheRoundMode()
        {
            CCRoomStatus room = CCRoomStatus.CreateBuilder().SetP1Data(Side(10, -1, 9, 8, 7, 10)).SetP2Data(Side(6, 6)).Build();
            int p1, p2;
            GameMgr.CalTotalScore(room, out p1, out p2, true);
            Assert.Equal(34, p1);
            Assert.Equal(12, p2);
            GameMgr.CalTotalScore(room, out p1, out p2, false);
            Assert.Equal(44, p1);
        }

        [Fact]
        public void RoundTimerShowsTheTimeLeftLessTenSecondsWithinTheRoundTime()
        {
            var handler = (BattleNetMsgHandler)RuntimeHelpers.GetUninitializedObject(typeof(BattleNetMsgHandler));
            handler.totalTime = 20f;
            MethodInfo remain = typeof(BattleNetMsgHandler).GetMethod("GetRemainTime", BindingFlags.NonPublic | BindingFlags.Instance);
            float Left(long fromNow) => (float)remain.Invoke(handler, new object[] {
                CCRoomStatus.CreateBuilder().SetRoundEndTimestamp(TimeUtil.CurrentTimeMills_Server() + fromNow).Build() });
            Assert.InRange(Left(25000), 14.5f, 15f);
            Assert.Equal(20f, Left(60000));
            Assert.Equal(0f, Left(5000));
        }

        [Fact]
        public void OpponentShotsAreReplayedInShotOrderAimsFirst()
        {
            var model = new OppoPlayModel();
            model.AddDir(Vector3.right, 1);
            model.AddDir(Vector3.up, 2);
            model.AddShootInfo(CCShootResultResponse.CreateBuilder().SetShootNum(1).Build(), Vector3.left);
            model.ForceShift(1);
            Assert.True(model.CurShootProc.IsCanShoot());
            Assert.Equal(Vector3.right, model.CurShootProc.GetWantedDir());
            Assert.Equal(Vector3.left, model.CurShootProc.GetWantedDir());
            Assert.False(model.CurShootProc.HasData());
            Assert.Equal(1, model.CurShootProc.Shoot().ShootNum);
            Assert.False(model.CurShootProc.IsCanShoot());
            Assert.True(model.IsExistNextValidShootProc());
            model.ShiftNextShoot();
            Assert.Equal(2, model.CurShootProc.ShootNum);
            Assert.True(model.CurShootProc.HasData());
            Assert.False(model.CurShootProc.IsCanShoot());
            Assert.False(model.IsExistNextValidShootProc());
        }
    }
}
