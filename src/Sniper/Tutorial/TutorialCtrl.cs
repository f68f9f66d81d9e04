using System.Collections;
using UnityEngine;

namespace Sniper.Tutorial
{
    /// <summary>
    /// 教程流程控制: 进入场景时按当前教程步骤开始该场景的教程
    /// (主界面: 射击教程关卡, 教程对局, 开箱, 特惠, 装备升级; 教程对局场景: 经典模式规则),
    /// 并在各教程界面完成后切换到下一个教程.
    /// 放在主界面场景与教程对局场景中.
    /// </summary>
    public class TutorialCtrl : Singleton<TutorialCtrl>
    {
        /// <summary> 开箱教程已完成 </summary>
        public bool IsOpenCrate { get; set; }

        /// <summary> 特惠教程已完成 </summary>
        public bool IsSpecialOffer { get; set; }

        IEnumerator Start()
        {
            //等场景中的界面先初始化
            yield return null;
            BeginSceneTutorial();
        }

        void BeginSceneTutorial()
        {
            if (GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Close)
            {
                return;
            }
            TutorialStep step = TutorialInfoMgr.GetTutorialStep();
            string sceneName = Application.loadedLevelName;

            if (sceneName == SceneNameUtil.TutorialMatch)
            {
                if (step == TutorialStep.tutorial_match)
                {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_ClassicModeRules, UIMgr.UIPanelMode.SubPanel_Cache);
                }
                return;
            }
            if (sceneName != SceneNameUtil.MainUIScene)
            {
                return;
            }

            switch (step)
            {
                case TutorialStep.tutorial_shoot:
                    GameData.Instance().GameStateManager.GameMode = State.GameMode.Single;
                    UILoadingLogic.LoadToTutorialScene();
                    break;
                case TutorialStep.tutorial_match:
                    UILoadingLogic.LoadToTutorialMatch();
                    break;
                case TutorialStep.tutorial_open_box:
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_OpenCrate);
                    break;
                case TutorialStep.tutorial_buy_specialoffer:
                    IsOpenCrate = true;
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_SpecialOffer);
                    break;
                case TutorialStep.tutorial_equip_upgrade:
                    IsOpenCrate = true;
                    IsSpecialOffer = true;
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_EquipUpgrade);
                    break;
                default:
                    break;
            }
        }

        /// <summary> 开箱教程完成, 进入特惠教程 </summary>
        public void OpenCrate_To_SpecialOffer()
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_SpecialOffer);
        }

        /// <summary> 特惠教程完成, 进入装备升级教程 </summary>
        public void SpecialOffer_To_EquipUpgrade()
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UITutorial_EquipUpgrade);
        }

        /// <summary> 经典模式规则看完, 开始教程对局的匹配 </summary>
        public void Go_MatchShoot()
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIMatching, UIMgr.UIPanelMode.SubPanel_Cache);
        }

        /// <summary> 改名教程: 打开改名界面 </summary>
        public void Go_AlterName()
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIPlayerProfile, UIMgr.UIPanelMode.SubPanel_Cache);
        }

        /// <summary> 装备升级教程中指向武器窗口的位置 </summary>
        public void SetWeaponWindowPosition(Transform tPosition)
        {
            GameObject panel = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UITutorial_EquipUpgrade);
            if (null == panel)
            {
                return;
            }
            UITutorial_EquipUpgrade equipUpgrade = panel.GetComponent<UITutorial_EquipUpgrade>();
            if (null != equipUpgrade)
            {
                equipUpgrade.SetWeaponWindowPosition(tPosition);
            }
        }
    }
}
