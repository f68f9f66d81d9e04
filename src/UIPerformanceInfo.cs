/*
 * Fills six info cells with an icon, a title and a description taken from three parallel arrays,
 * fades in with a bubble animation and closes through its cross button. Index i of each array
 * belongs to cell "InfoCell_0" followed by i+1, so all three arrays must keep the same order and a
 * length of six.
 */
using UnityEngine;

using Sniper;

public class UIPerformanceInfo : PanelBase
{
    private BubbleMgr bubbleMgr;
    /// <summary>
    /// LanguageCfg keys; index i matches strInfoDesLIds[i] and strInfoIcons[i].
    /// </summary>
    private string[] strInfoNameLIds = new string[6] {
        "WeaponProperties_Range",
        "WeaponProperties_Accuracy",
        "WeaponProperties_Speed",
        "WeaponProperties_ZoomIn",
        "WeaponProperties_Stamina",
        "WeaponProperties_Stability",
    };

    private string[] strInfoDesLIds = new string[6] {
        "WeaponProperties_RangeDes",
        "WeaponProperties_AccuracyDes",
        "WeaponProperties_SpeedDes",
        "WeaponProperties_ZoomInDes",
        "WeaponProperties_StaminaDes",
        "WeaponProperties_StabilityDes",
    };

    private string[] strInfoIcons = new string[6] {
        "ICON_Range",
        "ICON_Accuracy",
        "ICON_BulletSpeed",
        "ICON_Zoomin",
        "ICON_Stamina",
         "ICON_stability",
    };


    protected override void Init()
    {
        InitPerformanceInfo();
        InitAllButtons();
    }

    public override float FadeIn()
    {
        // The delays are set only on the first FadeIn: 0 for the first bubble, then 0.3 s plus
        // 0.02 s per index, so index 1 gets 0.32 and index 5 gets 0.40.
        if (bubbleMgr == null)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();

            bubbleMgr.bubbleList[0].delayTime = 0f;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; ++i)
            {
                bubbleMgr.bubbleList[i].delayTime = (i * 0.02f) + 0.3f;
            }
        }

        return bubbleMgr.FadeIn();
    }

    public override float FadeOut(bool dontDestroy)
    {
        if (isFadeOut)
        {
            // Relies on bubbleMgr having been fetched by an earlier FadeIn.
            float disableCountdown = bubbleMgr.FadeOut() + 0.2f;
            // The countdown is passed negated when dontDestroy is true, so its sign carries that
            // flag to DestroySelf.
            int dont_destroy_value = dontDestroy ? -1 : 1;
            DestroySelf(disableCountdown * dont_destroy_value);
            return disableCountdown;
        }
        else
        {
            DestroySelf(dontDestroy ? UnFadeOutTime : 0f);
            return 0f;
        }
    }

    private void InitPerformanceInfo()
    {
        Transform trans_Container = transform.Find("Adapte_S/Container");
        Transform trans_Grid = trans_Container.Find("Grid");
        // Cells missing from the grid are skipped; the text is always taken from the m_English
        // field.
        for (int i = 0; i < 6; ++i)
        {
            Transform trans_InfoCell = trans_Grid.Find("InfoCell_0" + (i + 1).ToString());
            if (null != trans_InfoCell)
            {
                trans_InfoCell.Find("Icon").GetComponent<UISprite>().spriteName = strInfoIcons[i];
                trans_InfoCell.Find("InfoTitle").GetComponent<UILabel>().text = Game_ConfigFileMgr.LanguageCfg[strInfoNameLIds[i]].m_English;
                trans_InfoCell.Find("Info").GetComponent<UILabel>().text = Game_ConfigFileMgr.LanguageCfg[strInfoDesLIds[i]].m_English;
            }
        }
    }

    private void InitAllButtons()
    {
        ButtonBase.SetClickEvent(transform.GetChild(0).GetChild(0).Find("Title Anchor/CrossBtn").gameObject, OnCrossBtnClick);
    }

    private void OnCrossBtnClick(ButtonBase btnBase)
    {
        // Closing goes through the same handler as the escape key.
        OnEscapeKeyPressed();
    }

    public override void UpdateLanguage()
    {
        LanguageUtil.SetText(transform.Find("Adapte_S/Container/Title Anchor/biaotikuang/wenzi"), "Title_Performance_Information");
    }
}
