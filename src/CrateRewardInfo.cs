/*
 * Fills a crate reward summary from a box config entry: the coin amount, the main card count and
 * up to two extra card kinds. Init must run first, because it caches the labels and transforms
 * that SetCrateRewardInfo writes to. Each count is shown as a fixed value or as a "min~max" range,
 * depending on whether the config's base and random numbers differ.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;

public class CrateRewardInfo : MonoBehaviour 
{
    private Transform tContainsLab;
    private Transform tContainCardKind1;
    private Transform tContainCardKind2;

    private UILabel labMoneyNum;
    private UILabel labCardKindNum;
    private UILabel labContainCardKindNum1;
    private UILabel labContainCardKindNum2;

    private BoxCfgItem m_BoxCfgInfo;

    public void Init()
    {
        InitComponents();
    }


    private void InitComponents()
    {
        Transform t = this.transform;
        
        this.tContainsLab = t.Find("Contains");
        this.tContainCardKind1 = t.Find("CardKind 1");
        this.tContainCardKind2 = t.Find("CardKind 2");

        this.labMoneyNum = t.Find("Money/MoneyNum").GetComponent<UILabel>();
        this.labCardKindNum = t.Find("CardKind/CardNum").GetComponent<UILabel>();
        this.labContainCardKindNum1 = this.tContainCardKind1.Find("CardNum").GetComponent<UILabel>();
        this.labContainCardKindNum2 = this.tContainCardKind2.Find("CardNum").GetComponent<UILabel>();

        UpdateLanguage();
    }

    public void SetCrateRewardInfo(int crateId)
    {
        // Looks the box up by id in the box config table and then uses the overload below.
        SetCrateRewardInfo(GameData.Instance().ConfigFileMgr.BoxCfg[crateId]);
	}

    public void SetCrateRewardInfo(BoxCfgItem boxInfo)
    {
        // A null config only logs, and the labels keep their previous text.
        if (boxInfo == null)
        {
            Debug.Log("CrateRewardInfo SetCrateRewardInfo boxInfo is null");
            return;
        }
        this.m_BoxCfgInfo = boxInfo;
        
        // Differing base and random coin values show a range. For example, 100 and 150 give
        // "100~150", while equal values give "100".
        if ( m_BoxCfgInfo.m_CoinNumRandom != m_BoxCfgInfo.m_CoinNumItem.m_Num )
        {
            this.labMoneyNum.text = m_BoxCfgInfo.m_CoinNumItem.m_Num + "~" + m_BoxCfgInfo.m_CoinNumRandom;
        }
        else
        {
            this.labMoneyNum.text = m_BoxCfgInfo.m_CoinNumItem.m_Num.ToString();
        }

        // The first card entry is the main count and is required, as are both lists' first items.
        // For example, 5 and 5 give "x5", while 5 and 8 give "5~8".
        if (m_BoxCfgInfo.CardNumList[0].m_Num == m_BoxCfgInfo.CardNumRandomList[0] )
        {
            this.labCardKindNum.text = "x" + m_BoxCfgInfo.CardNumList[0].m_Num;
        }
        else
        {
            this.labCardKindNum.text = m_BoxCfgInfo.CardNumList[0].m_Num + "~" + m_BoxCfgInfo.CardNumRandomList[0];
        }


        // Entries 1 and 2 are extra card kinds with fixed counts. Any entry missing from the list
        // hides its row.
        if (this.m_BoxCfgInfo.CardNumList.Count > 1)
        {
            NGUITools.SetActive(tContainCardKind1.gameObject, true);
            this.labContainCardKindNum1.text = "x" + this.m_BoxCfgInfo.CardNumList[1].m_Num;
        }
        else
        {
            NGUITools.SetActive(tContainCardKind1.gameObject, false);                
        }

        if (this.m_BoxCfgInfo.CardNumList.Count > 2)
        {
            NGUITools.SetActive(tContainCardKind2.gameObject, true);
            this.labContainCardKindNum2.text = "x" + this.m_BoxCfgInfo.CardNumList[2].m_Num;
        }
        else
        {
            NGUITools.SetActive(tContainCardKind2.gameObject, false);
        }

        // The "Contains" heading appears only when at least one extra card kind is listed.
        NGUITools.SetActive(tContainsLab.gameObject, ( this.m_BoxCfgInfo.CardNumList.Count > 1));
    }

    public void UpdateLanguage()
    {
        Transform t = this.transform;
        LanguageUtil.SetText(t.Find("Money/Gold"), "Topic_Coin");
        LanguageUtil.SetText(t.Find("CardKind/Card"), "Topic_Card");
        LanguageUtil.SetText(t.Find("CardKind 1/Rares"), "Topic_CardQuality_Rare");
        LanguageUtil.SetText(t.Find("CardKind 2/Rares"), "Topic_CardQuality_Epic");
        LanguageUtil.SetText(t.Find("Contains"), "Topic_Contains");
    }
}
