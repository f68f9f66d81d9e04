/*
 * Places bronze, silver and golden star markers along a slider in proportion to the current
 * stage's score thresholds, and writes each threshold into the marker's NumLabel. Start finds the
 * three child markers, the stage config entry keyed by the current stage id and the slider, then
 * lays the markers out once. After that, the value property forwards reads and writes to the
 * slider.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;

public class SetStarSlider : MonoBehaviour {
    private GameObject goldenStarObj;
    private GameObject silverStarObj;
    private GameObject bronzeStarObj;
    private UISlider slider;
    private StageCfgItem curLevelProperties;

	void Start () {
        goldenStarObj = transform.Find("GoldenStar").gameObject;
        silverStarObj = transform.Find("SilverStar").gameObject;
        bronzeStarObj = transform.Find("BronzeStar").gameObject;
        curLevelProperties = GameData.Instance().ConfigFileMgr.StageCfg.Dict[GameData.Instance().InteractData.CurrentStageId];
        slider = transform.GetComponent<UISlider>();

        SetStarPos();
	}

    /// <summary>
    /// Works only after Start has assigned slider; before that, the getter and setter have no
    /// slider to forward to.
    /// </summary>
    public float value
    {
        get
        {
            return slider.value;
        }

        set
        {
            slider.value = value;
        }
    }

    //设置星星在进度条上的位置,根据进度条百分比
    void SetStarPos() {
        Vector3 pos = bronzeStarObj.transform.localPosition;
        // Each threshold is scaled against the golden one, so golden always sits at the track's
        // right end: bronze 100, golden 400 and a width of 800 give x = 200.
        pos.x = (float)curLevelProperties.m_Bronze / (float)curLevelProperties.m_Golden 
            * (float)slider.backgroundWidget.width;
        bronzeStarObj.transform.localPosition = pos;

        pos = silverStarObj.transform.localPosition;
        pos.x = (float)curLevelProperties.m_Silver / (float)curLevelProperties.m_Golden * (float)slider.backgroundWidget.width;
        silverStarObj.transform.localPosition = pos;

        pos = goldenStarObj.transform.localPosition;
        pos.x = (float)slider.backgroundWidget.width;
        goldenStarObj.transform.localPosition = pos;

        Transform tempTrans = bronzeStarObj.transform.Find("NumLabel");
        if (tempTrans != null) {
            tempTrans.GetComponent<UILabel>().text = curLevelProperties.m_Bronze.ToString();
        }

        tempTrans = silverStarObj.transform.Find("NumLabel");
        if (tempTrans != null) {
            tempTrans.GetComponent<UILabel>().text = curLevelProperties.m_Silver.ToString();
        }

        tempTrans = goldenStarObj.transform.Find("NumLabel");
        if (tempTrans != null) {
            tempTrans.GetComponent<UILabel>().text = curLevelProperties.m_Golden.ToString();
        }
    }
}
