/*
 * Fills and animates a mission-complete panel. Init finds the child widgets once, guarded by
 * isInit, so that both Awake and SetMissionInfo can call it. SetMissionInfo stores the mission's
 * config item and sets the name, description and icons; it must run before ShowMissionComplete,
 * which reads the stored target. Show activates the panel and animates the progress bar and
 * counter, Hide deactivates it, and Do_OnFinishMissionComplete adds or removes a listener on the
 * finish event.
 */
using UnityEngine;
using System;
using Sniper;
using Sniper.FileType;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;

public class MissionComplete : MonoBehaviour
{
    UILabel labMissionName;
    UILabel labMissionDes;
    UISprite sprMissionIcon;
    UISprite sprMissionIconLv;
    UISlider sldProgress;
    UILabel labProgressNumber;

    AchCfgItem m_AchCfgItem;
    bool isInit;
    Action onFinishMissionComplete;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        Transform floor = transform.Find("Floor");
        labMissionName = floor.Find("MissionName").GetComponent<UILabel>();
        labMissionDes = floor.Find("MissionDescription").GetComponent<UILabel>();
        sprMissionIcon = floor.Find("MissionICON").GetComponent<UISprite>();
        sprMissionIconLv = floor.Find("MissionICON/MissionICONLv").GetComponent<UISprite>();
        sldProgress = floor.Find("MissonProgress").GetComponent<UISlider>();
        labProgressNumber = floor.Find("MissonProgress/ProgressNumber").GetComponent<UILabel>();
    }

    public void SetMissionInfo(AchStateItem achStateItem)
    {
        // A null item leaves the panel unchanged.
        if (achStateItem == null)
        {
            return;
        }
        Init();

        m_AchCfgItem = GameData.Instance().ConfigFileMgr.AchCfg[achStateItem.m_Id];

        labMissionName.text = m_AchCfgItem.m_Name;
        labMissionDes.text = m_AchCfgItem.m_Des;
        sprMissionIcon.spriteName = TextureUtil.GetTextureName(m_AchCfgItem.m_AchTypeIcon);
        sprMissionIconLv.spriteName = TextureUtil.GetTextureName(m_AchCfgItem.m_DifcltLv);
    }

    public void ShowMissionComplete()
    {
        BubbleTools.SetActive(gameObject, true);
       
        int target = m_AchCfgItem.m_Target;
        TweenSlider.StartScroll(sldProgress, 1f, 0f, TweenSlider.TweenSliderType.UniformTime, 1f);
        // The counter runs between 0 and the target over one second, formatted as value/target,
        // for example 7/10 when the target is 10.
        TweenNumber.StartScroll(labProgressNumber, target, 0, 1f).SetFormat("{0:0}/" + target);
    }

    public void HideMissionComplete()
    {
        BubbleTools.SetActive(gameObject, false);
    }

    public bool Do_OnFinishMissionComplete(Action listener, bool isRegister)
    {
        // Returns false only for a null listener; otherwise it returns true after adding or
        // removing the listener.
        if (null == listener)
        {
            return false;
        }
        if (isRegister)
        {
            onFinishMissionComplete += listener;
        }
        else
        {
            onFinishMissionComplete -= listener;
        }

        return true;
    }
}
