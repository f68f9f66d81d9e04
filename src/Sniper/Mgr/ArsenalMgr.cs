/*
 * Works out the arsenal's hint counts and pushes equipment data to UI listeners. It reads item
 * configs from ConfigFileMgr, owned level, unlock and card counts from PlayerAssetData, coins,
 * gems and the equipped loadout from PlayerData, and viewed flags from an ArsenalData loaded on
 * first use. Upgrade checks cover guns and the four part types, while new-item checks also include
 * bullets. RefreshWeaponState runs a coroutine that reports each owned item category by category,
 * yielding between categories, and then calls RefreshAttribute, which sends the equipped weapon's
 * stats to listeners at most once per manager instance and only when the tutorial step is 0.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using static Item;

namespace Sniper.Mgr
{
    public class ArsenalMgr : BaseMgr<ArsenalMgr>
    {
        #region 数据
        #region PlayerData
        private PlayerData Game_PlayerData
        {
            get { return GameData.Instance().PlayerData; }
        }
        private PlayerAssetData Game_PlayerAssetData
        {
            get { return GameData.Instance().PlayerAssetData; }
        }
        private ConfigFileDataMgr Game_ConfigFileMgr
        {
            get { return GameData.Instance().ConfigFileMgr; }
        }
        #endregion

        private ArsenalData arsenalData;/// 武器库数据
        /// <summary>
        /// Loads from storage on first access only; later reads return the same object, so changes
        /// made through SetWeapon_LookState are seen here without reloading.
        /// </summary>
        public ArsenalData m_ArsenalData
        {
            get
            {
                if (arsenalData == null)
                {
                    arsenalData = RWData.Load<ArsenalData>(ArsenalData.prefsKey);
                }
                return arsenalData;
            }
        }

        #endregion

        #region 事件监听
        /// <summary>
        /// Parameters follow the order used in RefreshAttribute: offset start, offset degree,
        /// combined power, zoom, hold stability, move stability.
        /// </summary>
        public delegate void Dele_Attribute(float val1, float val2, float val3, float val4, float val5, float val6);

        /// <summary>
        /// 左边框显示状态
        /// </summary>
        private Action<ItemType, int> onWeaponState;
        /// <summary>
        /// 已装备武器属性变化
        /// </summary>
        private Dele_Attribute onAttribute;
        #endregion

        #region 武器是否可升级
        /// <summary>
        /// Totals upgradable items over guns, sights, support plates, handles and muzzles; bullets
        /// are left out because they can never be upgraded here.
        /// </summary>
        public int GetWeapon_CanUpdate_All()
        {
            int count = 0;
            count += GetWeapon_CanUpdate_ItemType(ItemType.Gun);
            count += GetWeapon_CanUpdate_ItemType(ItemType.Sight);
            count += GetWeapon_CanUpdate_ItemType(ItemType.SupportPlate);
            count += GetWeapon_CanUpdate_ItemType(ItemType.Handle);
            count += GetWeapon_CanUpdate_ItemType(ItemType.Muzzle);
            return count;
        }

        /// <summary>
        /// Counts every config entry of the type for which GetWeapon_CanUpdate_Single returns true;
        /// Bullet and any other type give 0.
        /// </summary>
        public int GetWeapon_CanUpdate_ItemType(ItemType itemType)
        {
            int count = 0;
            switch (itemType)
            {
                case ItemType.Gun:
                    foreach (var temp in Game_ConfigFileMgr.GunCfg.Dict.Values)
                    {
                        if (GetWeapon_CanUpdate_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Bullet:
                    count = 0;
                    break;
                case ItemType.Sight:
                    foreach (var temp in Game_ConfigFileMgr.SightCfg.Dict.Values)
                    {
                        if (GetWeapon_CanUpdate_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.SupportPlate:
                    // Support plates are taken from the cheekpiece config table.
                    foreach (var temp in Game_ConfigFileMgr.CheekpieceCfg.Dict.Values)
                    {
                        if (GetWeapon_CanUpdate_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Handle:
                    foreach (var temp in Game_ConfigFileMgr.HandleCfg.Dict.Values)
                    {
                        if (GetWeapon_CanUpdate_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Muzzle:
                    foreach (var temp in Game_ConfigFileMgr.MuzzleCfg.Dict.Values)
                    {
                        if (GetWeapon_CanUpdate_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
            }
            return count;
        }

        /// <summary>
        /// 判断某个武器是否可升级
        /// </summary>
        public bool GetWeapon_CanUpdate_Single(ItemType itemType, ConfigItem configItem)
        {
            // A null config entry counts as not upgradable.
            if (configItem == null)
            {
                return false;
            }
            WeaponItem weaponItem = null;
            switch (itemType)
            {
                case ItemType.Gun:
                    GunCfgItem gunCfgItem = configItem as GunCfgItem;
                    weaponItem = Game_PlayerAssetData.GetGunInfoItem(gunCfgItem.m_Id);
                    // Requires the item to be unlocked, the next level to stay below the level
                    // cap, and enough cards for the cost at the current level; for example level 3
                    // with cap 10 passes (4 < 10), while level 9 with cap 10 fails (10 < 10 is
                    // false).
                    if (weaponItem.m_Unlock != 0 && weaponItem.m_Lv + 1 < gunCfgItem.m_LvToplimit && weaponItem.m_Num >= gunCfgItem.UpgradeCostsCard(weaponItem.m_Lv).m_Num)
                    {
                        // Cost type 0 is paid from coins and any other type from gems; with a cost
                        // of 500 coins and 600 coins held, the item counts as upgradable.
                        if ((gunCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Type == 0 ? Game_PlayerData.coin >= gunCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Num : Game_PlayerData.gem >= gunCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Num))
                        {
                            return true;
                        }
                    }
                    break;
                case ItemType.Bullet:
                    return false;
                case ItemType.Sight:
                case ItemType.SupportPlate:
                case ItemType.Handle:
                case ItemType.Muzzle:
                    // The four part types share one rule, identical to the gun rule but read from
                    // the part config and part inventory.
                    PartCfgItem partCfgItem = configItem as PartCfgItem;
                    weaponItem = Game_PlayerAssetData.GetPartInfoItem(partCfgItem.m_Id);
                    if (weaponItem.m_Unlock != 0 && weaponItem.m_Lv + 1 < partCfgItem.m_LvToplimit && weaponItem.m_Num >= partCfgItem.UpgradeCostsCard(weaponItem.m_Lv).m_Num)
                    {
                        if ((partCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Type == 0 ? Game_PlayerData.coin >= partCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Num : Game_PlayerData.gem >= partCfgItem.UpgradeCostsMoney(weaponItem.m_Lv).m_Num))
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }
        #endregion
        #region 已装备武器是否可升级
        /// <summary>
        /// Gives 0 to 5: one for each equipped slot (gun, sight, support plate, handle, muzzle)
        /// that can currently be upgraded.
        /// </summary>
        public int GetWeapon_CanUpdate_Equipped_All()
        {
            int count = 0;
            count += GetWeapon_CanUpdate_Equipped_ItemType(ItemType.Gun) ? 1 : 0;
            count += GetWeapon_CanUpdate_Equipped_ItemType(ItemType.Sight) ? 1 : 0;
            count += GetWeapon_CanUpdate_Equipped_ItemType(ItemType.SupportPlate) ? 1 : 0;
            count += GetWeapon_CanUpdate_Equipped_ItemType(ItemType.Handle) ? 1 : 0;
            count += GetWeapon_CanUpdate_Equipped_ItemType(ItemType.Muzzle) ? 1 : 0;
            return count;
        }

        /// <summary>
        /// 获取已装备某种枪械是否可升级
        /// </summary>
        public bool GetWeapon_CanUpdate_Equipped_ItemType(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.Gun:
                    // Each case looks up the config by the equipped item's id; parts use the
                    // shared PartCfg table rather than the per-type tables used by the counting
                    // methods.
                    return GetWeapon_CanUpdate_Single(itemType, Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id]);
                case ItemType.Bullet:
                    break;
                case ItemType.Sight:
                    return GetWeapon_CanUpdate_Single(itemType, Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id]);
                case ItemType.SupportPlate:
                    return GetWeapon_CanUpdate_Single(itemType, Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Supportplate.m_Id]);
                case ItemType.Handle:
                    return GetWeapon_CanUpdate_Single(itemType, Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Handle.m_Id]);
                case ItemType.Muzzle:
                    return GetWeapon_CanUpdate_Single(itemType, Game_ConfigFileMgr.PartCfg[Game_PlayerData.m_EquippedWeaponItem.m_Muzzle.m_Id]);
            }
            return false;
        }
        #endregion
        #region 新武器且未查看？
        /// <summary>
        /// Sums new, unviewed items over all six categories, bullets included.
        /// </summary>
        public int GetWeapon_NewCardNolook_All()
        {
            int count = 0;
            count += GetWeapon_NewCardNolook_ItemType(ItemType.Gun);
            count += GetWeapon_NewCardNolook_ItemType(ItemType.Bullet);
            count += GetWeapon_NewCardNolook_ItemType(ItemType.Sight);
            count += GetWeapon_NewCardNolook_ItemType(ItemType.SupportPlate);
            count += GetWeapon_NewCardNolook_ItemType(ItemType.Handle);
            count += GetWeapon_NewCardNolook_ItemType(ItemType.Muzzle);
            return count;
        }

        public int GetWeapon_NewCardNolook_ItemType(ItemType itemType)
        {
            int count = 0;
            switch (itemType)
            {
                case ItemType.Gun:
                    foreach (var temp in Game_ConfigFileMgr.GunCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Bullet:
                    foreach (var temp in Game_ConfigFileMgr.BulletCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Sight:
                    foreach (var temp in Game_ConfigFileMgr.SightCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.SupportPlate:
                    foreach (var temp in Game_ConfigFileMgr.CheekpieceCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Handle:
                    foreach (var temp in Game_ConfigFileMgr.HandleCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
                case ItemType.Muzzle:
                    foreach (var temp in Game_ConfigFileMgr.MuzzleCfg.Dict.Values)
                    {
                        if (GetWeapon_NewCardNolook_Single(itemType, temp))
                        {
                            count += 1;
                        }
                    }
                    break;
            }
            return count;
        }

        /// <summary>
        /// An item is new when the player owns it and ArsenalData has not marked it viewed; starter
        /// ids never count because GetWeapon_LookState reports them as viewed.
        /// </summary>
        public bool GetWeapon_NewCardNolook_Single(ItemType itemType, ConfigItem configItem)
        {
            if (configItem == null)
            {
                return false;
            }
            WeaponItem weaponItem = null;
            switch (itemType)
            {
                case ItemType.Gun:
                    GunCfgItem gunCfgItem = configItem as GunCfgItem;
                    weaponItem = Game_PlayerAssetData.GetGunInfoItem(gunCfgItem.m_Id);
                    if (weaponItem.m_Unlock != 0 && !m_ArsenalData.GetWeapon_LookState(gunCfgItem.m_Id))
                    {
                        return true;
                    }
                    break;
                case ItemType.Bullet:
                    BulletCfgItem bulletCfgItem = configItem as BulletCfgItem;
                    weaponItem = Game_PlayerAssetData.GetBulletInfoItem(bulletCfgItem.m_Id);
                    // Bullets count as owned by having a positive quantity rather than by an
                    // unlock flag.
                    if (0 < weaponItem.m_Num && !m_ArsenalData.GetWeapon_LookState(bulletCfgItem.m_Id))
                    {
                        return true;
                    }
                    return false;
                case ItemType.Sight:
                case ItemType.SupportPlate:
                case ItemType.Handle:
                case ItemType.Muzzle:
                    PartCfgItem partCfgItem = configItem as PartCfgItem;
                    weaponItem = Game_PlayerAssetData.GetPartInfoItem(partCfgItem.m_Id);
                    if (weaponItem.m_Unlock != 0 && !m_ArsenalData.GetWeapon_LookState(partCfgItem.m_Id))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion
        #region 武器库
        /// <summary>
        /// 刷新武器库红点状态
        /// </summary>
        public void RefreshWeaponState()
        {
            // Returns at once; listeners receive the item callbacks over the following frames, not
            // during this call.
            Sniper.Util.MonoHelper.MyStartCoroutine(To_RefreshWeaponState());
        }

        /// <summary>
        /// Reports each owned item in the order gun, bullet, sight, support plate, handle, muzzle,
        /// yielding after each category so the work is spread over several frames, then finishes
        /// with RefreshAttribute.
        /// </summary>
        private IEnumerator To_RefreshWeaponState()
        {
            WeaponItem weaponItem = null;
            foreach (GunCfgItem temp in Game_ConfigFileMgr.GunCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetGunInfoItem(temp.m_Id);
                if (weaponItem.m_Unlock != 0)
                {
                    this.onWeaponState?.Invoke(ItemType.Gun, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            foreach (BulletCfgItem temp in Game_ConfigFileMgr.BulletCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetBulletInfoItem(temp.m_Id);
                // Only bullets with a positive count are reported; every other category is
                // reported by its unlock flag.
                if (weaponItem.m_Num > 0)
                {
                    this.onWeaponState?.Invoke(ItemType.Bullet, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            foreach (SightCfgItem temp in Game_ConfigFileMgr.SightCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetPartInfoItem(temp.m_Id);
                if (weaponItem.m_Unlock != 0)
                {
                    this.onWeaponState?.Invoke(ItemType.Sight, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            foreach (CheekpieceCfgItem temp in Game_ConfigFileMgr.CheekpieceCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetPartInfoItem(temp.m_Id);
                if (weaponItem.m_Unlock != 0)
                {
                    this.onWeaponState?.Invoke(ItemType.SupportPlate, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            foreach (HandleCfgItem temp in Game_ConfigFileMgr.HandleCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetPartInfoItem(temp.m_Id);
                if (weaponItem.m_Unlock != 0)
                {
                    this.onWeaponState?.Invoke(ItemType.Handle, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            foreach (MuzzleCfgItem temp in Game_ConfigFileMgr.MuzzleCfg.Dict.Values)
            {
                weaponItem = Game_PlayerAssetData.GetPartInfoItem(temp.m_Id);
                if (weaponItem.m_Unlock != 0)
                {
                    this.onWeaponState?.Invoke(ItemType.Muzzle, temp.m_Id);
                }
            }
            yield return new UnityEngine.WaitForSeconds(0);
            RefreshAttribute();
            yield return new UnityEngine.WaitForSeconds(0);
        }
        
        /// <summary>
        /// The tutorial check comes before the latch, so calls made while a tutorial step is active
        /// return without using up the single allowed update.
        /// </summary>
        public void RefreshAttribute()
        {
            if (Sniper.Tutorial.TutorialInfoMgr.GetTutorialStep() != 0)
            {
                return;
            }
            if (IsRefreshAttribute_Complete)
            {
                return;
            }
            // The latch is set before the listener check, so if no attribute listener is
            // registered at this point the one-time update is consumed without anyone receiving
            // it.
            IsRefreshAttribute_Complete = true;
            var equippedItem = Game_PlayerData.m_EquippedWeaponItem;

            GunCfgItem equippedGun = Game_ConfigFileMgr.GunCfg[equippedItem.m_Gun.m_Id];
            WeaponItem equippedGunInfo = Game_PlayerAssetData.GetGunInfoItem(equippedGun.m_Id);
            SightCfgItem equippedSight = Game_ConfigFileMgr.SightCfg[equippedItem.m_Sight.m_Id];
            CheekpieceCfgItem equippedCheekpiece = Game_ConfigFileMgr.CheekpieceCfg[equippedItem.m_Supportplate.m_Id];
            HandleCfgItem equippedHandle = Game_ConfigFileMgr.HandleCfg[equippedItem.m_Handle.m_Id];
            MuzzleCfgItem equippedBreak = Game_ConfigFileMgr.MuzzleCfg[equippedItem.m_Muzzle.m_Id];
            WeaponItem equippedSightInfo = Game_PlayerAssetData.GetPartInfoItem(equippedSight.m_Id);
            WeaponItem equippedCheekpieceInfo = Game_PlayerAssetData.GetPartInfoItem(equippedCheekpiece.m_Id);
            WeaponItem equippedHandleInfo = Game_PlayerAssetData.GetPartInfoItem(equippedHandle.m_Id);
            WeaponItem equippedBreakInfo = Game_PlayerAssetData.GetPartInfoItem(equippedBreak.m_Id);

            if (this.onAttribute != null)
            {
                // Each stat is read at the item's current level index; power adds gun and muzzle
                // power, so a gun at level 2 with power 10 and a muzzle at level 1 with power 3
                // send 13.
                this.onAttribute(equippedGun.OffsetStartList[equippedGunInfo.m_Lv], equippedGun.OffsetDegreeList[equippedGunInfo.m_Lv],
                    equippedGun.PowerList[equippedGunInfo.m_Lv] + equippedBreak.PowerList[equippedBreakInfo.m_Lv], equippedSight.ZoomList[equippedSightInfo.m_Lv],
                    equippedHandle.HoldStabilityList[equippedHandleInfo.m_Lv], equippedCheekpiece.MoveStabilityList[equippedCheekpieceInfo.m_Lv]);
            }
        }

        /// <summary>
        /// Set by RefreshAttribute and never cleared anywhere in this class, so onAttribute fires
        /// at most once for the life of the manager instance.
        /// </summary>
        private bool IsRefreshAttribute_Complete = false;
        #endregion

        #region 事件监听(不可删除)
        /// <summary>
        /// 注册武器库显示状态监听
        /// </summary>
        public bool RegisterOnWeaponStateListener(Action<ItemType, int> listener)
        {
            if (listener == null)
            {
                return false;
            }
            this.onWeaponState += listener;
            return true;
        }
        public bool UnRegisterOnWeaponStateListener(Action<ItemType, int> listener)
        {
            if (listener == null)
            {
                return false;
            }
            this.onWeaponState -= listener;
            return true;
        }

        /// <summary>
        /// 注册已装备武器属性变化监听
        /// </summary>
        public bool RegisterOnAttributeListener(Dele_Attribute listener)
        {
            if (listener == null)
            {
                return false;
            }
            this.onAttribute += listener;
            return true;
        }
        public bool UnRegisterOnAttributeListener(Dele_Attribute listener)
        {
            if (listener == null)
            {
                return false;
            }
            this.onAttribute -= listener;
            return true;
        }
        #endregion
    }
}
