namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 图片 (精灵或贴图名)
    /// </summary>
    public class PictureCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 模型 (预制体名)
    /// </summary>
    public class ModelCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 材质
    /// </summary>
    public class MaterialCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 护甲
    /// </summary>
    public class ArmorCfgItem : ConfigItem
    {
        public string m_Name;
    }

    /// <summary>
    /// 视频激励 (看视频换取的次数上限)
    /// </summary>
    public class VideoIncentiveCfgItem : ConfigItem
    {
        public int m_Type;              // Item.ItemId.VideoIncentive
        public int m_LimitCnt;          // 每日次数上限
    }
}
