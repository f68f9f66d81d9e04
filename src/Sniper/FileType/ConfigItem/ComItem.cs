namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 配置表中的一项物品 "类型|id|数量": 类型 (Item.ItemType), id, 数量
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
    }
}
