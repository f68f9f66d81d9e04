using UnityEngine;
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    /// <summary>
    /// 玩家数据中的一项物品: 类型 (Item.ItemType), id, 数量
    /// </summary>
    public class ComItem
    {
        public int m_Type;
        public int m_Id;
        public long m_Num;

        public ComItem()
        {
        }

        public ComItem(int type, int id, long num)
        {
            m_Type = type;
            m_Id = id;
            m_Num = num;
        }

        public ComItem(ComItem comItem)
        {
            UpdateData(comItem);
        }

        public ComItem(CCItem ccItem)
        {
            UpdateData(ccItem);
        }

        public void UpdateData(int type, int id, long num)
        {
            m_Type = type;
            m_Id = id;
            m_Num = num;
        }

        public void UpdateData(ComItem comItem)
        {
            try
            {
                m_Type = comItem.m_Type;
                m_Id = comItem.m_Id;
                m_Num = comItem.m_Num;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("ComItem UpdateData error !!! " + ex.Message);
            }
        }

        public void UpdateData(CCItem ccItem)
        {
            try
            {
                m_Type = ccItem.Type;
                m_Id = ccItem.Id;
                m_Num = ccItem.Num;
            }
            catch (System.Exception ex)
            {
                Debug.LogError("ComItem UpdateData CCItem error !!! " + ex.Message);
            }
        }
    }
}
