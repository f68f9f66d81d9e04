/*
 * Drives one level-select button. Setup caches its child sprites and label, shows the level
 * number, binds a click handler, and then styles the button from the saved single-level record for
 * that number. A negative star count locks the button, turns its collider off and hides the stars.
 * Zero or more unlocks it and lights that many stars. InitBtn must run before UpdateBtn, because
 * only InitBtn's path assigns the collider and the button sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using Sniper;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;

public class BtnInfo : MonoBehaviour
{
    private int index;

    private UISprite btnSprite;
    private UISprite lockSprite;

    private BoxCollider btnBoxCollider;

    private UILabel indexLabel;
    private List<UISprite> starList;

    private const string unlockSpriteName = "UI_stage_2";
    private const string overSpriteName = "UI_stage_3";
    private const string lockedSpriteName = "UI_stage_1";
    private const string starSpriteName = "UI_stageStar";
    private const string grayStarSpriteName = "UI_stageStar_gray";

    /// <summary>
    /// Child lookups are cached, so calling this again for another level only relabels, rebinds and
    /// restyles the button. A null onClick falls back to OnClick, which starts the level.
    /// </summary>
    public void InitBtn(int levelIndex, ButtonBase.OperateButtonDelegate onClick = null)
    {
        if (lockSprite == null)
        {
            lockSprite = transform.Find("Lock").GetComponent<UISprite>();
        }
        if (indexLabel == null)
        {
            indexLabel = transform.Find("LevelIndex").GetComponent<UILabel>();
        }
        if (starList == null)
        {
            starList = new List<UISprite>();
            for (int i = 0; i < 3; i++)
            {
                UISprite s = transform.Find("Star").Find((i + 1).ToString()).GetComponent<UISprite>();
                starList.Add(s);
            }
        }

        index = levelIndex;
        indexLabel.text = index.ToString();

        SetOnBtnClick(onClick == null ? OnClick : onClick);

        UpdateBtn();
    }

    public void UpdateBtn()
    {
        SingleLevelItem itemInfo = GameData.Instance().OfflineData.GetSingleLevelInfoItem(index);
        // Example: a record with 0 stars shows the plain unlocked sprite and three gray stars. A
        // record with 2 stars shows the finished sprite with two lit stars.
        if (itemInfo.m_StarCnt >= 0)
        {
            btnBoxCollider.enabled = true;
            lockSprite.enabled = false;
            if (itemInfo.m_StarCnt > 0)
            {
                btnSprite.spriteName = overSpriteName;
            }
            else
            {
                btnSprite.spriteName = unlockSpriteName;
            }
            SetStarNum(itemInfo.m_StarCnt);
        }
        else
        {
            btnBoxCollider.enabled = false;
            btnSprite.spriteName = lockedSpriteName;
            lockSprite.enabled = true;
            SetStarNum(-1);
        }
    }

    private void SetOnBtnClick(ButtonBase.OperateButtonDelegate onClick)
    {
        if (btnSprite == null)
        {
            btnSprite = transform.Find("Btn").GetChild(0).GetComponent<UISprite>();
        }
        // The collider is read on every call because UpdateBtn toggles it to make locked levels
        // unclickable.
        btnBoxCollider = btnSprite.parent.gameObject.GetComponent<BoxCollider>();
        ButtonBase.SetClickEvent(btnSprite.transform.parent, onClick, ButtonBase.TweenType.TweenColor);
    }

    private void OnClick(ButtonBase btnBase)
    {
        GameData.Instance().GameStateManager.GameMode = State.GameMode.Single;
        GameData.Instance().InteractData.CurrentStageId = index;
        GameData.Instance().InteractData.MainUIMode = State.MainUIMode.Single;

        // The level number maps to a key by position in the config dictionary's key order. Level 1
        // takes the first key, and level 21 takes stageKeyList[20].
        List<int> stageKeyList = new List<int>(GameData.Instance().ConfigFileMgr.StageCfg.Dict.Keys);
        StageCfgItem stageCfgItem = GameData.Instance().ConfigFileMgr.StageCfg[stageKeyList[index - 1]];

        UILoadingLogic.LoadToGameScene(((SceneNameUtil.SceneType)stageCfgItem.m_Scene).ToString());
    }

    private void SetStarNum(int num)
    {
        if (num < 0)
        {
            for (int i = 0; i < 3; i++)
            {
                starList[i].enabled = false;
            }
            return;
        }
        // Counts above three display as three. Each star is reset to gray before the lit ones are
        // set, so no sprite is left over from an earlier level.
        num = Mathf.Clamp(num, 0, 3);
        for (int i = 0; i < 3; i++)
        {
            starList[i].enabled = true;
            starList[i].spriteName = grayStarSpriteName;
            if (i < num)
            {
                starList[i].spriteName = starSpriteName;
            }
        }
    }
}
