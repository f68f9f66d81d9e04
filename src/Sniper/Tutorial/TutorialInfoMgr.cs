using System;
using UnityEngine;

namespace Sniper.Tutorial
{
    /// <summary>
    /// 新手教程的进度: 当前教程 (按 SettingData 中未完成的第一个: 射击, 对局, 开箱, 特惠, 装备升级, 改名)
    /// 与各教程内的当前步骤; 一个教程的最后一步完成时记入 SettingData 并同步到服务器
    /// </summary>
    public class TutorialInfoMgr
    {
        // 射击教程在本版本中没有欢迎界面, 从 shoot 开始
        private static TutorialShootStep shootStep = TutorialShootStep.shoot;
        private static TutorialMatchStep matchStep = TutorialMatchStep.rule_Intr;
        private static TutorialCrateStep crateStep = TutorialCrateStep.crateVs;
        private static TutorialSpecialOfferStep specialOfferStep = TutorialSpecialOfferStep.go_store;
        private static TutorialEquipUpgradeStep equipUpgradeStep = TutorialEquipUpgradeStep.go_arsenal;

        /// <summary> 完成教程中的一步: (教程, 步骤) </summary>
        private static Action<string, string> onCompleteTutorialStep;

        private static SettingData Game_SettingData
        {
            get { return GameData.Instance().SettingData; }
        }

        public static TutorialStep GetTutorialStep()
        {
            if (GameSetting.TUTORIALSTATE == GameSetting.TutorialState.Close)
            {
                return TutorialStep.tutorial_none;
            }
            SettingData settingData = Game_SettingData;
            if (!settingData.complete_tutorial_shoot)
            {
                return TutorialStep.tutorial_shoot;
            }
            if (!settingData.complete_tutorial_match)
            {
                return TutorialStep.tutorial_match;
            }
            if (!settingData.complete_tutorial_open_box)
            {
                return TutorialStep.tutorial_open_box;
            }
            if (!settingData.complete_tutorial_buy_specialoffer)
            {
                return TutorialStep.tutorial_buy_specialoffer;
            }
            if (!settingData.complete_tutorial_equip_upgrade)
            {
                return TutorialStep.tutorial_equip_upgrade;
            }
            if (!settingData.complete_tutorial_alter_name)
            {
                return TutorialStep.tutorial_alter_name;
            }
            return TutorialStep.tutorial_none;
        }

        /// <summary> 完成整个教程 </summary>
        public static void CompleteTutorial(TutorialStep step)
        {
            Game_SettingData.CompleteTutorial(step);
        }

        #region 射击教程
        public static TutorialShootStep GetTutorialShootStep()
        {
            return shootStep;
        }

        public static void CompleteTutorialShootStep(TutorialShootStep step)
        {
            shootStep = step + 1;
            OnCompleteStep(TutorialStep.tutorial_shoot, step.ToString(), shootStep >= TutorialShootStep.none);
        }
        #endregion

        #region 对局教程
        public static void CompleteTutorialMatchStep(TutorialMatchStep step)
        {
            matchStep = step + 1;
            // done once the match begins: its result screen already leads to the crate tutorial (UIGameResult)
            OnCompleteStep(TutorialStep.tutorial_match, step.ToString(), matchStep >= TutorialMatchStep.back_mainMenu);
        }
        #endregion

        #region 开箱教程
        public static TutorialCrateStep GetTutorialCrateStep()
        {
            return crateStep;
        }

        public static void SetTutorialCrateStep(TutorialCrateStep step)
        {
            crateStep = step;
        }

        public static void CompleteTutorialCrateStep(TutorialCrateStep step)
        {
            crateStep = step + 1;
            OnCompleteStep(TutorialStep.tutorial_open_box, step.ToString(), crateStep >= TutorialCrateStep.none);
        }
        #endregion

        #region 特惠教程
        public static TutorialSpecialOfferStep GetTutorialSpecialOfferStep()
        {
            return specialOfferStep;
        }

        public static void SetTutorialSpecialOfferStep(TutorialSpecialOfferStep step)
        {
            specialOfferStep = step;
        }

        public static void CompleteTutorialSpecialOfferStep(TutorialSpecialOfferStep step)
        {
            specialOfferStep = step + 1;
            OnCompleteStep(TutorialStep.tutorial_buy_specialoffer, step.ToString(), specialOfferStep >= TutorialSpecialOfferStep.none);
        }
        #endregion

        #region 装备升级教程
        public static TutorialEquipUpgradeStep GetTutorialEquipUpgradeStep()
        {
            return equipUpgradeStep;
        }

        public static void CompleteTutorialEquipUpgradeStep(TutorialEquipUpgradeStep step)
        {
            equipUpgradeStep = step + 1;
            OnCompleteStep(TutorialStep.tutorial_equip_upgrade, step.ToString(), equipUpgradeStep >= TutorialEquipUpgradeStep.none);
        }
        #endregion

        /// <summary>
        /// 注册和取消 完成教程步骤 的监听
        /// </summary>
        public static bool Do_OnCompleteTutorialStep(Action<string, string> listener, bool isRegister)
        {
            if (listener == null) { return false; }

            if (isRegister)
            { onCompleteTutorialStep += listener; }
            else
            { onCompleteTutorialStep -= listener; }
            return true;
        }

        private static void OnCompleteStep(TutorialStep tutorial, string stepName, bool isTutorialComplete)
        {
            Debug.Log("Complete tutorial step " + tutorial + " " + stepName);
            if (null != onCompleteTutorialStep)
            {
                onCompleteTutorialStep(tutorial.ToString(), stepName);
            }
            if (isTutorialComplete)
            {
                CompleteTutorial(tutorial);
            }
        }
    }
}
