using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.FileType.UserItem;

/// <summary>
/// 玩家数据: 账号 (id 与 token) 与基础信息 (名字, 金币, 钻石, 奖杯, 装备的武器);
/// 存于 PlayerPrefs, 再次启动时用同一账号登录
/// </summary>
public class PlayerData : RWData
{
    public static readonly string prefsKey = "PlayerData";

    public UserAccountItem Account = new UserAccountItem();
    public UserBaseItem BaseItem = new UserBaseItem();

    private System.Action onChangeEquippedWeapon;

    public PlayerData()
    {
    }

    public long coin
    {
        get { return BaseItem.m_Coin; }
    }

    public long gem
    {
        get { return BaseItem.m_Gem; }
    }

    public long Cup
    {
        get { return BaseItem.m_Cup; }
    }

    public string name
    {
        get { return BaseItem.m_Name; }
    }

    /// <summary> 当前装备的武器 (枪, 子弹, 配件) </summary>
    public UserWeaponItem m_EquippedWeaponItem
    {
        get { return BaseItem.m_EquippedWeaponItem; }
    }

    /// <summary>
    /// 服务器发来的账号 (创建账号, 登录, 绑定第三方账号, 找回账号), 立即存下
    /// </summary>
    public void UpdateUserAccount(CCUserAccount ccUserAccount)
    {
        Account.UpdateData(ccUserAccount);
        Save(prefsKey);
        PlayerPrefs.Save();
    }

    public void UpdatePlayerInfoBaseData(CCBaseData ccBaseData)
    {
        BaseItem.UpdateData(ccBaseData);
        OnChangeEquippedWeapon();
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();   // 金币, 钻石, 装备 (如装备武器的回复只带基础信息)
        }
    }

    /// <summary>
    /// 本地先换上装备 (类型 Item.ItemType, 等级与解锁状态取自玩家的武器库), 服务器的回复随后更新
    /// </summary>
    public void EquipWeapon(int itemType, int itemId, int itemNum)
    {
        PlayerAssetData assetData = GameData.Instance().PlayerAssetData;
        UserWeaponItem equipped = BaseItem.m_EquippedWeaponItem;
        WeaponItem target = null;
        WeaponItem owned = null;
        switch ((Item.ItemType)itemType)
        {
            case Item.ItemType.Gun:
                target = equipped.m_Gun;
                owned = assetData.GetGunInfoItem(itemId);
                break;
            case Item.ItemType.Bullet:
                target = equipped.m_Bullet;
                owned = assetData.GetBulletInfoItem(itemId);
                break;
            case Item.ItemType.Sight:
                target = equipped.m_Sight;
                owned = assetData.GetPartInfoItem(itemId);
                break;
            case Item.ItemType.SupportPlate:
                target = equipped.m_Supportplate;
                owned = assetData.GetPartInfoItem(itemId);
                break;
            case Item.ItemType.Handle:
                target = equipped.m_Handle;
                owned = assetData.GetPartInfoItem(itemId);
                break;
            case Item.ItemType.Muzzle:
                target = equipped.m_Muzzle;
                owned = assetData.GetPartInfoItem(itemId);
                break;
        }
        if (target == null)
        {
            Debug.LogError("EquipWeapon type " + itemType + " error !!!");
            return;
        }
        target.UdpateData(itemId, owned.m_Lv, itemNum, owned.m_Unlock);
        if (target == equipped.m_Sight)
        {
            equipped.m_Part.UpdateData(equipped.m_Sight);
        }
        OnChangeEquippedWeapon();
    }

    /// <summary>
    /// 本地先改名字和/或头像 (State.AlterBaseInfoFlag) 并刷新界面, 服务器的回复随后更新
    /// </summary>
    public void AlterBaseInfoAlter(string name, int avatarId, State.AlterBaseInfoFlag flag)
    {
        if (flag != State.AlterBaseInfoFlag.only_alter_avater && !string.IsNullOrEmpty(name))
        {
            BaseItem.m_Name = name;
        }
        if (flag != State.AlterBaseInfoFlag.only_alter_name)
        {
            BaseItem.m_AvatarId = avatarId;
            BaseItem.m_EquippedWeaponItem.SetRoleId(avatarId);
        }
        if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() == Sniper.Tutorial.TutorialStep.tutorial_alter_name)
        {
            Sniper.Tutorial.TutorialInfoMgr.CompleteTutorial(Sniper.Tutorial.TutorialStep.tutorial_alter_name);
        }
        if (null != UIMgr.Instance)
        {
            UIMgr.Instance.UpdateUI();
        }
    }

    /// <summary> 装备改变时通知 (GameStateMgr) </summary>
    public void SetOnChangeEquippedWeapon(System.Action listener)
    {
        onChangeEquippedWeapon = listener;
    }

    private void OnChangeEquippedWeapon()
    {
        if (null != onChangeEquippedWeapon)
        {
            onChangeEquippedWeapon();
        }
    }
}
