/*
 * Aim and debug readout during play. Each LateUpdate, while the game has a player manager, it
 * compares the gun's valid shot distance and the bullet's ring offset with the last values shown.
 * It rewrites those two labels only when either value has moved by more than 0.001, and it
 * refreshes the delay/FPS and manual-content labels every frame.
 */
using UnityEngine;

public class ShootInfo : MonoBehaviour
{
    private UILabel labNetDealy = null;
    private UILabel rangeNum;
    private UILabel offsetNum;
    private UILabel labManualContent;

    /// <summary>
    /// Both values start at -1 so the first LateUpdate normally writes the labels.
    /// </summary>
    private float rangeVal = -1;
    private float offsetVal = -1;

    void Start()
    {
        Transform tNetDelayLabel = transform.Find("NetDelayLabel");
        if (null != tNetDelayLabel)
            labNetDealy = tNetDelayLabel.GetComponent<UILabel>();

        Transform tManualContent = transform.Find("ManualContent");
        if (null != tManualContent)
            labManualContent = tManualContent.GetComponent<UILabel>();
    }


    void LateUpdate()
    {
        if (null != GameMgr.Instance.playerMgr)
        {
            if (Mathf.Abs(rangeVal - GameMgr.Instance.playerMgr.GunScript.ValidShootDis) > 0.001f 
                || Mathf.Abs(offsetVal - GameMgr.Instance.playerMgr.BulletBaseScript.OffRing) > 0.001f)
            {
                this.rangeVal = GameMgr.Instance.playerMgr.GunScript.ValidShootDis;
                this.offsetVal = GameMgr.Instance.playerMgr.BulletBaseScript.OffRing;
                this.SetShootInfo(rangeVal, offsetVal);
            }

            if (null != this.labNetDealy)
            {
                labNetDealy.text = string.Format(
                        "delay:{0}ms   FPS {1}", SniperNetWork.Instance.NetMgr.M_NetQualityMgr.M_Delay, (int)GameMgr.Instance.fps);
            }

            if (null != this.labManualContent)
            {
                labManualContent.text = GameData.Instance().InteractData.StrManualContent;
            }
        }
    }

    private void SetShootInfo(float range, float offset)
    {
        // Labels are found on first use.
        if (null == this.offsetNum)
            this.offsetNum = transform.Find("OffsetNum").GetComponent<UILabel>();

        if (null == this.rangeNum)
            this.rangeNum = transform.Find("RangeNum").GetComponent<UILabel>();

        // Example: an offset of 0.12345 shows as 0.123, and a range of 149.6 shows as 150.
        this.offsetNum.text = string.Format("{0:0.000}", offset);  // 偏移量
        this.rangeNum.text = string.Format("{0:0}", range);    // 当前枪有效射击距离
    }

}
