using System.Collections.Generic;

namespace Sniper.Flurry
{
    /// <summary>
    /// 统计值的分段: 数值按范围 (RangeItem) 归类后再上传
    /// </summary>
    public class FlurryVar
    {
        private static FlurryVar instance;
        public static FlurryVar Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new FlurryVar();
                }
                return instance;
            }
        }

        /// <summary> 风力超出子弹抗风的值 </summary>
        private List<RangeItem> list_WindExceed = new List<RangeItem>()
        {
            new RangeItem(0, 0), new RangeItem(0, 1), new RangeItem(1, 2), new RangeItem(2, 4),
            new RangeItem(4, 6), new RangeItem(6, 10), new RangeItem(10, float.MaxValue),
        };

        /// <summary> 目标距离超出枪有效射程的值 (米) </summary>
        private List<RangeItem> list_RangeExceed = new List<RangeItem>()
        {
            new RangeItem(0, 0), new RangeItem(0, 10), new RangeItem(10, 20), new RangeItem(20, 50),
            new RangeItem(50, 100), new RangeItem(100, float.MaxValue),
        };

        /// <summary> 武器属性值 (射程, 精度, 速度, 倍镜, 耐力, 稳定) </summary>
        private List<RangeItem> list_Attribute = new List<RangeItem>()
        {
            new RangeItem(0, 0), new RangeItem(0, 5), new RangeItem(5, 10), new RangeItem(10, 20),
            new RangeItem(20, 50), new RangeItem(50, 100), new RangeItem(100, 200), new RangeItem(200, float.MaxValue),
        };

        public string GetWindExceedValue(float value)
        {
            return GetRangeValue(list_WindExceed, value);
        }

        public string GetRangeExceedValue(float value)
        {
            return GetRangeValue(list_RangeExceed, value);
        }

        public string GetAttributeValue(float value)
        {
            return GetRangeValue(list_Attribute, value);
        }

        /// <summary> 装备的枪和瞄准镜的品质 </summary>
        public string GetEquipmentInfo(int quality_gun, int quality_sight)
        {
            return string.Format("Gun_Quality_{0:0}_Sight_Quality_{1:0}", quality_gun, quality_sight);
        }

        private string GetRangeValue(List<RangeItem> list_RangeItem, float value)
        {
            for (int i = 0, max = list_RangeItem.Count; i < max; i++)
            {
                if (list_RangeItem[i].IsContain(value))
                {
                    return list_RangeItem[i].strRange;
                }
            }
            return value.ToString();
        }
    }
}
