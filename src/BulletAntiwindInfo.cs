/*
 * Shows a bullet's wind-resistance value on a label, scaled by 0.01 and shown to one decimal
 * place.
 */
using UnityEngine;
using Sniper;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 锁箭界面的热武器信息部分
/// </summary>
public class BulletAntiwindInfo : MonoBehaviour 
{
    private UILabel labAntiWindDes;
    private UILabel labAntiWindNum;

    /// <summary>
    /// Must run before SetBulletInfo, which writes to the label that is looked up here.
    /// </summary>
    public void Init()
    {
        Transform tran = transform;
        labAntiWindDes = tran.Find("AntiWindDes").GetComponent<UILabel>();
        labAntiWindNum = tran.Find("AntiWindNum").GetComponent<UILabel>();
    }

    public void SetBulletInfo(BulletCfgItem bulletInfo)
    {
        // The config value is stored at 100 times the displayed value, so an m_Antiwind of 250
        // shows as "2.5".
        labAntiWindNum.text = string.Format("{0:0.0}",bulletInfo.m_Antiwind * 0.01f);
    }

}
