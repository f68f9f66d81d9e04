using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    /// <summary>
    /// 单人关卡的星数: -1 未解锁, 0 已解锁未过关, 1~3 星
    /// </summary>
    public class SingleLevelItem
    {
        public const int MaxLevelCount = 32;

        public int m_LevelId;
        public int m_StarCnt = -1;

        public SingleLevelItem()
        {
        }

        public SingleLevelItem(int levelId, int starCnt)
        {
            m_LevelId = levelId;
            m_StarCnt = starCnt;
        }

        public void UpdateData(CCLevelItemData ccLevelItemData)
        {
            try
            {
                if (ccLevelItemData.HasLevelId)
                {
                    m_LevelId = ccLevelItemData.LevelId;
                }
                m_StarCnt = ccLevelItemData.StarCnt;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("SingleLevelItem UpdateData error !!! " + ex.Message);
            }
        }
    }
}
