/// <summary>
/// 购买道具时的物品类型码(与服务器约定的 ItemType 编码)
/// </summary>
public class Prop_Change
{
    public enum Prop_Type
    {
        SUPER_SALE_EQUIP = 150,         //促销: 装备
        SUPER_SALE_SKILL = 151,         //促销: 技能(月卡/成长礼包)
        SUPER_SALE_EQUIP_PARTS = 152,   //促销: 配件
        COIN = 200,                     //商店金币
        GEM = 201,                      //商店钻石
        BULLET = 202,                   //商店子弹
        SPECIAL_OFFER = 203,            //每日特惠
    }
}
