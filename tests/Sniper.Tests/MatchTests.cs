using System.Reflection;
using System.Runtime.CompilerServices;
using Sniper.ProtoBuf;
using UnityEngine;
using Xunit;

namespace Sniper.Tests
{
    public class MatchTests
    {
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
