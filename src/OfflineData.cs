/*
 * Holds the player's single-level progress as a fixed array of SingleLevelItem, where a star count
 * of -1 means locked and 0 or more means unlocked, and keeps it in step with the server.
 * SetSingleLevelItemStarNum records a result, unlocks the next level and saves through GameData.
 * UpdateSingleLevelStatus merges a server list by keeping the higher star count per level and
 * sending back any levels where the local count is higher.
 */
using Sniper.FileType.UserItem;
using UnityEngine;
using System.Collections.Generic;
using System;
using Sniper.ProtoBuf;

public class OfflineData : RWData
{
    public static readonly string prefsKey = "OfflineData";

    public SingleLevelItem[] User_SingleLevelItem = new SingleLevelItem[SingleLevelItem.MaxLevelCount];

    public OfflineData()
    {

        for (int i = 0; i < SingleLevelItem.MaxLevelCount; i++)
        {
            // Level ids run from 1, and only the first level starts unlocked, at 0 stars.
            User_SingleLevelItem[i] = new SingleLevelItem(i + 1, i == 0 ? 0 : -1);
        }
    }
    public void SetSingleLevelItemStarNum(int singleLevelId, int starNum)
    {

        // Out-of-range ids are clamped onto the first or last level instead of throwing. A lower
        // star count never overwrites a better one.
        SingleLevelItem curSingleLevelItem = User_SingleLevelItem[Mathf.Clamp(singleLevelId - 1, 0, (SingleLevelItem.MaxLevelCount - 1))];
        if (curSingleLevelItem.m_StarCnt < starNum)
        {
            curSingleLevelItem.m_StarCnt = starNum;
        }
        if (starNum > 0)
        {
            // On the last level the clamp points back at the same item, whose count is already
            // above 0, so nothing changes.
            curSingleLevelItem = User_SingleLevelItem[Mathf.Clamp(singleLevelId + 1 - 1, 0, (SingleLevelItem.MaxLevelCount - 1))];
            if (curSingleLevelItem.m_StarCnt < 0)
            {
                curSingleLevelItem.m_StarCnt = 0;
            }
        }

        GameData.Instance().Save();

    }
    public SingleLevelItem GetSingleLevelInfoItem(int singleLevelId)
    {
        SingleLevelItem curSingleLevelItem = User_SingleLevelItem[Mathf.Clamp(singleLevelId - 1, 0, (SingleLevelItem.MaxLevelCount - 1))];
        if (GameSetting.STAGE_STATE == GameSetting.StageState.ONLINE)
        {
            return curSingleLevelItem;
        }
        else
        {
            // Outside the ONLINE stage a copy is returned with a locked -1 shown as 0, so changes
            // made to it don't reach the array.
            return new SingleLevelItem(curSingleLevelItem.m_LevelId, curSingleLevelItem.m_StarCnt < 0 ? 0 : curSingleLevelItem.m_StarCnt);
        }
    }
    public int GetCurrentMaxLevelId()
    {
        int maxLevelId = 1;
        // Returns the id of the last unlocked item. Example: star counts 3, 0, -1 for levels 1 to
        // 3 give 2.
        for (int i = 0, max = User_SingleLevelItem.Length; i < max; i++)
        {
            if (User_SingleLevelItem[i].m_StarCnt >= 0)
            {
                maxLevelId = User_SingleLevelItem[i].m_LevelId;
            }
        }
        return maxLevelId;
    }

	public void UpdateSingleLevelStatus(IList<CCLevelItemData> listCCLevelItemData){
        try{
            List<SingleLevelItem> unUpload = new List<SingleLevelItem>();
            #region 不知道为什么有的时候会返回33条数据 疑似和add index有关系。。服务器逻辑
            // Entries are matched by position, not by level id, and the count is capped at
            // MaxLevelCount, so any extra server entries are ignored.
            for (int i = 0; i < listCCLevelItemData.Count&&i < SingleLevelItem.MaxLevelCount; i++)
            {
                if (User_SingleLevelItem[i].m_StarCnt < listCCLevelItemData[i].StarCnt)
                {//可能有不一致的情况下
                    User_SingleLevelItem[i].UpdateData(listCCLevelItemData[i]);
                }
                else if (User_SingleLevelItem[i].m_StarCnt > listCCLevelItemData[i].StarCnt)
                {     //可能有不一致的情况下,上传本地数据
                    unUpload.Add(User_SingleLevelItem[i]);
                }
            }
            #endregion
            if (unUpload.Count > 0)
            {
                SniperNetWork.Instance.NetMgr.SendUpdateSingleLevelRequest(unUpload);
            }
        } catch(System.Exception e){
			Debug.LogError ("UpdateSingleLevelStatus error!!! " + e.Message);
		}
	}
}
