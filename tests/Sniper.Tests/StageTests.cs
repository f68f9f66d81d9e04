using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Sniper.Tests.Touches;

namespace Sniper.Tests
{
    /// <summary>Single-player stages and the tutorial stage played through the player's touches. The aim starts on the
    /// bull's-eye: a press on the shoot area held still until the aim is up and released there hits the centre; a drag
    /// held far up turns the aim off the target (the aim turns while the finger stays away from where it pressed).</summary>
    public static class Touches
    {
        public const string Hit = "press CamCtlWidget/CamCtlWidget 640 360; wait 1.2; release; wait 7; ";
        public const string Miss = "press CamCtlWidget/CamCtlWidget 640 360; wait 1.2; move 640 700; wait 0.5; release; wait 4; ";
        public const string Stage1 = "wait 0.3; click BtnTutorial; wait 6; click OfflineBtn; wait 2; click LevelTable/0/Btn; wait 3; ";

        public static string[] Screens(string output)
        {
            Assert.DoesNotContain("Exception:", output);
            return output.Split("\n== ");
        }
    }

    public class StageWinTests
    {
        [Fact]
        public void CentreHitsScoreTenMissesNothingAndTwentyPointsWinOneStarAndTheNextStageOnly()
        {
            string output = Session.Run(Stage1 + Hit + "screen; " + Miss + "screen; " + Hit + Miss + Miss + "wait 1; screen; click LeaveBtn; wait 4; screen; "
                + "click LevelTable/2/Btn; wait 3; screen");
            string[] s = Touches.Screens(output);
            Assert.Contains("ScoreSlider/ScoreLabel: 10", s[1]);
            Assert.Contains("RoundLabel: 2/5", s[1]);
            Assert.Contains("ScoreSlider/ScoreLabel: 10", s[2]);
            Assert.Contains("RoundLabel: 3/5", s[2]);
            Assert.Contains("[UISingleWin]", s[3]);
            Assert.Contains("FinalScoreLabel: 20", s[3]);
            Assert.Contains("Stars/1: UI_stageStar\n", s[3]);
            Assert.DoesNotContain("Stars/2: UI_stageStar\n", s[3]);
            Assert.Contains("request 512 MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST", output);
            Assert.Contains("LevelTable/0/Star/1: UI_stageStar\n", s[4]);
            Assert.Contains("LevelTable/1/Btn/Child0: UI_stage_2", s[4]);     // stage 2 unlocked
            Assert.Contains("LevelTable/2/Btn/Child0: UI_stage_1", s[5]);     // stage 3 locked: a click does nothing
            Assert.StartsWith("MainUIScene", s[5]);
        }

    }

    public class StageFailTests
    {
        [Fact]
        public void TenPointsAreBelowBronzeAndFailThenPauseQuitsToTheMainMenu()
        {
            string output = Session.Run(Stage1 + "click PauseBtn; wait 1; screen; click ResumeBtn; wait 1; screen; " + Hit + Miss + Miss + Miss + Miss
                + "wait 1; screen; click TryAgainBtn; wait 6; key Escape; wait 1; click QuitBtn; wait 5; screen");
            string[] s = Touches.Screens(output);
            Assert.Contains("[UIPauseSingle]", s[1]);
            Assert.DoesNotContain("[UIPauseSingle]", s[2]);
            Assert.Contains("[UISingleGame]", s[2]);
            Assert.Contains("[UISingleFail]", s[3]);
            Assert.Contains("FinalScoreLabel: 10", s[3]);
            Assert.StartsWith("MainUIScene", s[4]);
            Assert.Contains("[UILevelSelect]", s[4]);
        }

    }

    public class TutorialStageTests
    {
        [Fact]
        public void TutorialStageHitsThenRetriesTheWindStepBelowGoldAndGoesThroughTheMatchAndTheCrateToTheSpecialOffer()
        {
            string tapHint = "click UIDisable(Clone)/Adapte_F/Bg; wait 1; ";
            string shots = string.Concat(System.Linq.Enumerable.Repeat("press CamCtlWidget/CamCtlWidget 400 300; wait 2; release; wait 1.5; ", 11));
            string output = Session.Run("wait 10; " + tapHint + Hit + "screen; expect tutorial_shoot shoot; " + tapHint + Miss + Miss + "screen; " + Hit + Hit
                + "screen; click ShootComplete; wait 5; screen; expect rule_Intr; click UITutorial_ClassicModeRules(Clone)/Adapte_F/Bg; wait 12; "
                + shots + "expect p1roundCnt 4; " + shots + "expect over: win; wait 9; "
                + "click BtnLeave; wait 10; click CrateVs0; wait 2; click BtnUnlock; wait 3; click BtnOpenUseMoney; wait 3; click BtnOpenCash; wait 5; "
                + "click Floor; wait 2; click Floor; wait 2; click Floor; wait 2; click Floor; wait 2; screen; click StoreBtn; wait 4; screen");
            string[] s = Touches.Screens(output);
            Assert.Contains("[UITutorial_Wind]", s[1]);
            Assert.Contains("WindVal: 2.0", s[2]);                 // two misses: back to the first wind
            Assert.Contains("ScoreSlider/ScoreLabel: 0", s[2]);
            Assert.Contains("Anchor_Center/ShootComplete", s[3]);  // 9 + 9 in the wind reach the golden mark
            Assert.StartsWith("TutorialMatch", s[4]);
            Assert.Contains("[UITutorial_ClassicModeRules]", s[4]);
            Assert.Contains("tutorial_open_box unlock", output);       // the crate tutorial stays over the crate's info
            Assert.Contains("tutorial_open_box open", output);
            Assert.Contains("[UITutorial_SpecialOffer]", s[5]);
            Assert.Contains("Info: Check the daily special offers", s[6]);   // and the next one over the store page
        }
    }

    public class ShotRuleTests
    {
        [Fact]
        public void TheRingIsTheFirstEdgeOutsideTheHitCountedFromTheCentre()
        {
            var target = new GameObject("Target");
            var round = new GameObject("Round");
            round.transform.parent = target.transform;
            var centre = new GameObject("Center");
            centre.transform.parent = round.transform;
            for (int i = 1; i <= 3; i++) {
                var edge = new GameObject("Ring");
                edge.transform.parent = centre.transform;
                edge.transform.localPosition = Vector3.right * 0.05f * i;
            }
            target.AddComponent<TargetBase>().roundObjList = new List<GameObject> { round };
            var rings = new TargetProperties(target);
            rings.InitTargetCenterList(new List<TargetProperties.TargetInfo> { new TargetProperties.TargetInfo(new[] { 10, 9, 8 }, new[] { 0, 1, 2 }) });

            int index;
            float dis;
            Assert.Equal(10, rings.CalculateRingNumber(new Vector3(0.03f, 0f, 0f), out index, out dis));
            Assert.Equal(0, index);
            Assert.Equal(9, rings.CalculateRingNumber(new Vector3(0.03f, 0.04f, 0f), out index, out dis));   // on the edge: outer ring
            Assert.Equal(0.05f, dis, 3);
            Assert.Equal(8, rings.CalculateRingNumber(new Vector3(-0.1f, 0.05f, 0f), out index, out dis));
            Assert.Equal(2, index);
            Assert.Equal(-1, rings.CalculateRingNumber(new Vector3(0f, 0.2f, 0f), out index, out dis));      // off the target
        }

        [Fact]
        public void WindAboveTheAntiWindDriftsTheHitAndMoreBeyondTheValidRange()
        {
            var bullet = new BulletProperties(BulletProperties.BulletType.Submachine);
            Vector3 eye = new Vector3(0f, 1.6f, 0f), dir = new Vector3(0f, 0f, -1f);
            float[] plane = { -50f };
            Vector3 still = bullet.GetHitPos(eye, dir, 1f, Vector3.right, 1f, plane, 100f, 0f)[0];
            Vector3 windy = bullet.GetHitPos(eye, dir, 3f, Vector3.right * 2f, 1f, plane, 100f, 0f)[0];
            Vector3 far = bullet.GetHitPos(eye, dir, 1f, Vector3.left, 1f, plane, 40f, 0f)[0];
            Assert.Equal(0f, still.x, 3);
            Assert.Equal(1.6f, still.y, 3);
            Assert.Equal(-50f, still.z, 3);
            Assert.Equal(0.052f, windy.x, 3);     // 0.026 per unit of wind above the anti-wind
            Assert.Equal(1.6f, windy.y, 3);
            Assert.Equal(-0.04f, far.x, 3);       // ((50 - 40) / 50)^2 along the wind past the valid distance
        }
    }
}
