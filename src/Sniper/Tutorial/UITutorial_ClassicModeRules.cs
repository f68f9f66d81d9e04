/*
 * Rules screen shown before the tutorial match. On its first Init it fills the prize area from
 * config: the arena's entry fee, shown doubled as gems or coins, and the prize crate's icon and
 * name. It then makes the full-screen background a tap target and records the rule_Intr step at
 * once. A tap sets the game state to the tutorial mode and arena and records go_match. It then
 * starts the match shoot through TutorialCtrl if one exists and swaps this panel for the matching
 * panel. UpdateLanguage fills the static labels from language keys.
 */
using Sniper;
using Sniper.FileType.ConfigItem;
using UnityEngine;

namespace Sniper.Tutorial
{
    public class UITutorial_ClassicModeRules : PanelBase
    {
        private BubbleMgr bubbleMgr;

        protected override void Init()
        {
            if (isInit)
                return;

            isInit = true;

            InitClassicModeRulesInfo();
            InitGenerateButtons();

            // Complete it!
            TutorialInfoMgr.CompleteTutorialMatchStep(TutorialMatchStep.rule_Intr);
        }

        public override float FadeIn()
        {
            if (null == bubbleMgr)
            {
                bubbleMgr = transform.GetComponent<BubbleMgr>();
                // Clears the first bubble's delay so the fade starts immediately. Because
                // bubbleMgr is cached, this happens only on the first FadeIn.
                bubbleMgr.bubbleList[0].delayTime = 0f;
            }

            // The float from BubbleMgr.FadeIn(0) is passed back unchanged as this panel's result.
            return bubbleMgr.FadeIn(0);
        }

        public override float FadeOut(bool dontDestroy = false)
        {
            Destroy(gameObject);

            return 0f;
        }

        private void InitClassicModeRulesInfo()
        {
            Transform tResidentAnchorCenter = transform.Find("Adapte_S/Container");

            UISprite sArsenalCrateIcon = tResidentAnchorCenter.Find("Prize/CrateIcon").GetComponent<UISprite>();
            UILabel lArsenalCrateName = tResidentAnchorCenter.Find("Prize/CrateIcon/CrateName").GetComponent<UILabel>();

            UISprite sMoneyIcon = tResidentAnchorCenter.Find("Prize/MoneyIcon").GetComponent<UISprite>();
            UILabel lMoneyNum = tResidentAnchorCenter.Find("Prize/MoneyIcon/MoneyNum").GetComponent<UILabel>();

            // Entry Fees Menu
            {
                // The arena is looked up by the tutorial's fixed arena id. If the lookup yields
                // null, the money icon and label keep their prefab values.
                ArenaCfgItem vArena = Game_ConfigFileMgr.ArenaCfg[TutorialVar.Match_ArenaId];
                if (vArena != null)
                {
                    // Type 1 is shown as gems and type 0 as coins; any other type leaves the icon
                    // and label unchanged. The icon is chosen from the fee, but the label shows
                    // twice the fee: a 50-coin fee reads "100 coins".
                    if (vArena.m_EntryFeesItem.m_Type == 1)
                    {
                        sMoneyIcon.spriteName = CardItem.GetStrDiamondName(vArena.m_EntryFeesItem.m_Num);
                        lMoneyNum.text = vArena.m_EntryFeesItem.m_Num * 2 + " gems";
                    }
                    else if (vArena.m_EntryFeesItem.m_Type == 0)
                    {
                        sMoneyIcon.spriteName = CardItem.GetStrGoldName(vArena.m_EntryFeesItem.m_Num);
                        lMoneyNum.text = vArena.m_EntryFeesItem.m_Num * 2 + " coins";
                    }
                }
            }

            // Arsenal Crate
            {
                VsBoxCfgItem cVsBox = Game_ConfigFileMgr.VsBoxCfg[TutorialVar.Match_Prize_BoxId];
                if (cVsBox != null)
                {
                    // The crate's icon id is resolved through PictureCfg to get the sprite name.
                    sArsenalCrateIcon.spriteName = Game_ConfigFileMgr.PictureCfg[cVsBox.m_IconId].m_Name;
                    lArsenalCrateName.text = cVsBox.m_Name;
                }
            }
        }

        private void InitGenerateButtons()
        {
            // The tap target sits under Adapte_F, while the labels filled above sit under
            // Adapte_S/Container.
            Transform tResidentAnchorFull = transform.Find("Adapte_F");

            // Bg
            ButtonBase.SetClickEvent(tResidentAnchorFull.Find("Bg"), OnClickTapToContinue, ButtonBase.TweenType.None);
        }
        
        private void OnClickTapToContinue(ButtonBase button)
        {
            // RoomType stores the integer value of the same game mode enum.
            Game_GameStateMgr.GameMode = TutorialVar.Match_GameMode;
            Game_GameStateMgr.RoomType = (int)TutorialVar.Match_GameMode;
            Game_GameStateMgr.ArenaId = TutorialVar.Match_ArenaId;

            // Complete it!
            TutorialInfoMgr.CompleteTutorialMatchStep(TutorialMatchStep.go_match);

            // The null check lets the tap still record the step and switch panels when no
            // TutorialCtrl instance exists.
            if (null != Singleton<TutorialCtrl>.Instance)
                Singleton<TutorialCtrl>.Instance.Go_MatchShoot();

            // This panel is disabled before the matching panel is enabled.
            UIMgr.Instance.DisablePanel(type);
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.Panel);
        }

        public override void UpdateLanguage()
        {
            Transform tResidentAnchorCenter = transform.Find("Adapte_S/Container");

            UILabel lTapToContinue = tResidentAnchorCenter.Find("ClassicModeRules").GetComponent<UILabel>();
            lTapToContinue.text = LanguageUtil.GetValue("Info_Turorial_Classic_Mode_Rules");

            UILabel lPlayerWinGame = tResidentAnchorCenter.Find("PlayerWinGame").GetComponent<UILabel>();
            lPlayerWinGame.text = LanguageUtil.GetValue("Info_Turorial_Player_Win_Game");

            UILabel labPrize = tResidentAnchorCenter.Find("Prize/Title/LabPrize").GetComponent<UILabel>();
            labPrize.text = LanguageUtil.GetValue("BT_Tab_Prize");

            // Only this label is null-checked, which covers a TapToContinue child without a
            // UILabel. The other lookups assume their labels exist.
            UILabel lTapToContinue1 = tResidentAnchorCenter.Find("TapToContinue").GetComponent<UILabel>();

            if (null != lTapToContinue1)
                lTapToContinue1.text = LanguageUtil.GetValue("Info_Tap_To_Continue");
        }
    }
}
