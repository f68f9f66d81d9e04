/*
 * Holds a player's profile: id, name, m_Coin, m_Gem, level, cup, experience, avatar, social id,
 * region, score and the equipped weapon. It is filled by copying another item or by reading a
 * CCBaseData message, which applies only the fields the message has. Whenever a weapon is built or
 * updated from a source, it is tagged with m_AvatarId through SetRoleId. An empty id or "-1" marks
 * an AI player. For AI players, GetRealName returns a generated display name, cached in ref
 * strings the caller keeps.
 */
using System.Collections.Generic;
using Sniper.ProtoBuf;
using UnityEngine;

namespace Sniper.FileType.UserItem
{
    public class UserBaseItem
    {
        public string m_Id;
        /// <summary>
        /// These initializers (name "User000001", gem 1, level 1, score 1000) survive in the
        /// CCBaseData constructor for any field the message lacks.
        /// </summary>
        public string m_Name = "User000001";
        public long m_Coin;
        public long m_Gem = 1;
        public int m_Lv = 1;
        public long m_Cup;
        public long m_Exp;
        public int m_AvatarId;
        public string m_SocialId;
        public int m_RegionId;
        public int m_Score = 1000;
        /// <summary>
        /// The UpdateData overloads update this existing instance in place. If a constructor's try
        /// block threw before creating it, it is null and those calls log an error.
        /// </summary>
        public UserWeaponItem m_EquippedWeaponItem;//当前使用武器
        static string nil = "nil", aiId="-1";

        public bool m_SyncAccountFlag;
        public UserBaseItem()
        {
            m_SocialId = nil;
            m_EquippedWeaponItem = new UserWeaponItem();
            // m_AvatarId is still 0 here, so the default weapon gets role id 0.
            m_EquippedWeaponItem.SetRoleId(m_AvatarId);
        }

        /// <summary>
        /// Builds a new UserWeaponItem from the source's weapon instead of sharing it. A null
        /// source throws at the first read and is only logged, which leaves defaults and a null
        /// weapon.
        /// </summary>
        public UserBaseItem(UserBaseItem userBaseItem)
        {
            try
            {
                m_Id = userBaseItem.m_Id;
                m_Name = userBaseItem.m_Name;
                m_Coin = userBaseItem.m_Coin;
                m_Gem = userBaseItem.m_Gem;
                m_Lv = userBaseItem.m_Lv;
                m_Cup = userBaseItem.m_Cup;
                m_Exp = userBaseItem.m_Exp;
                m_AvatarId = userBaseItem.m_AvatarId;
                m_SocialId = userBaseItem.m_SocialId;
                m_RegionId = userBaseItem.m_RegionId;
                m_Score = userBaseItem.m_Score;

                m_EquippedWeaponItem = new UserWeaponItem(userBaseItem.m_EquippedWeaponItem);
                m_EquippedWeaponItem.SetRoleId(m_AvatarId);
                m_SyncAccountFlag = userBaseItem.m_SyncAccountFlag;
            }
            catch (System.Exception ex) { Debug.LogError("UserBaseItem ferror !!! " + ex.Message); }
        }

        /// <summary>
        ///使用服务端拉取的账号数据来初始化账号数据
        /// </summary>
        /// <param name="ccBaseData"></param>
        public UserBaseItem(Sniper.ProtoBuf.CCBaseData ccBaseData)
        {
            try
            {
                // m_SocialId is not set to "nil" in this constructor, so without HasSocialId it
                // stays null. IsBindFackbook still reports it as unbound, and GetRealSocialId
                // still returns "nil".
                if (ccBaseData.HasId)
                {
                    m_Id = ccBaseData.Id;
                }

                if (ccBaseData.HasName)
                {
                    m_Name = ccBaseData.Name;
                }

                if (ccBaseData.HasCoin)
                {
                    m_Coin = ccBaseData.Coin;
                }

                if (ccBaseData.HasGem)
                {
                    m_Gem = ccBaseData.Gem;
                }

                if (ccBaseData.HasCup)
                {
                    m_Cup = ccBaseData.Cup;
                }

                if (ccBaseData.HasExp)
                {
                    m_Exp = ccBaseData.Exp;
                }

                if (ccBaseData.HasLv)
                {
                    m_Lv = ccBaseData.Lv;
                }

                if (ccBaseData.HasAvatarId)
                {
                    m_AvatarId = ccBaseData.AvatarId;
                }

                if (ccBaseData.HasSocialId)
                {
                    m_SocialId = ccBaseData.SocialId;
                }

                if (ccBaseData.HasRegionId)
                {
                    m_RegionId = ccBaseData.RegionId;
                }

                if (ccBaseData.HasScore)
                {
                    m_Score = ccBaseData.Score;
                }

                // This step runs after m_AvatarId is applied, so SetRoleId receives the message's
                // avatar id.
                if (ccBaseData.HasEquippedWeapon)
                {
                    m_EquippedWeaponItem = new UserWeaponItem(ccBaseData.EquippedWeapon);
                    m_EquippedWeaponItem.SetRoleId(m_AvatarId);
                }
                else
                {
                    m_EquippedWeaponItem = new UserWeaponItem();
                    m_EquippedWeaponItem.SetRoleId(m_AvatarId);
                }

                if (ccBaseData.HasSyncAccountFlag)
                {
                    m_SyncAccountFlag = ccBaseData.SyncAccountFlag;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCBaseData error !!!");
                Debug.LogException(ex);
            }
        }


        //更新数据
        public void UpdateData(UserBaseItem userBaseItem)
        {
            // Fields are assigned in order, so a throw at the weapon call leaves the scalar fields
            // overwritten and m_SyncAccountFlag stale.
            try
            {
                m_Id = userBaseItem.m_Id;
                m_Name = userBaseItem.m_Name;
                m_Coin = userBaseItem.m_Coin;
                m_Gem = userBaseItem.m_Gem;
                m_Lv = userBaseItem.m_Lv;
                m_Cup = userBaseItem.m_Cup;
                m_Exp = userBaseItem.m_Exp;
                m_AvatarId = userBaseItem.m_AvatarId;
                m_SocialId = userBaseItem.m_SocialId;
                m_RegionId = userBaseItem.m_RegionId;
                m_Score = userBaseItem.m_Score;
                m_EquippedWeaponItem.UpdateData(userBaseItem.m_EquippedWeaponItem);
                m_EquippedWeaponItem.SetRoleId(m_AvatarId);
                m_SyncAccountFlag = userBaseItem.m_SyncAccountFlag;
            }
            catch (System.Exception ex) { Debug.LogError("UserBaseItem UpdateData ferror !!! " + ex.Message); }
        }

        /// <summary>
        /// This is a partial update: fields absent from the message keep their current values.
        /// </summary>
        public void UpdateData(Sniper.ProtoBuf.CCBaseData ccBaseData)
        {
            try
            {
                if (ccBaseData.HasId)
                {
                    m_Id = ccBaseData.Id;
                }

                if (ccBaseData.HasName)
                {
                    m_Name = ccBaseData.Name;
                }

                if (ccBaseData.HasCoin)
                {
                    m_Coin = ccBaseData.Coin;
                }

                if (ccBaseData.HasGem)
                {
                    m_Gem = ccBaseData.Gem;
                }

                if (ccBaseData.HasCup)
                {
                    m_Cup = ccBaseData.Cup;
                }

                if (ccBaseData.HasExp)
                {
                    m_Exp = ccBaseData.Exp;
                }

                if (ccBaseData.HasLv)
                {
                    m_Lv = ccBaseData.Lv;
                }

                if (ccBaseData.HasAvatarId)
                {
                    m_AvatarId = ccBaseData.AvatarId;
                }

                if (ccBaseData.HasSocialId)
                {
                    m_SocialId = ccBaseData.SocialId;
                }

                if (ccBaseData.HasRegionId)
                {
                    m_RegionId = ccBaseData.RegionId;
                }

                if (ccBaseData.HasScore)
                {
                    m_Score = ccBaseData.Score;
                }

                if (ccBaseData.HasEquippedWeapon)
                {
                    // SetRoleId runs only in this branch. If a message changes m_AvatarId but has
                    // no weapon, the weapon keeps its earlier role id.
                    m_EquippedWeaponItem.UpdateData(ccBaseData.EquippedWeapon);
                    m_EquippedWeaponItem.SetRoleId(m_AvatarId);
                }

                if (ccBaseData.HasSyncAccountFlag)
                {
                    m_SyncAccountFlag = ccBaseData.SyncAccountFlag;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("CCBaseData error !!! ");
                Debug.LogException(ex);
            }
        }

        /// <summary>
        /// This works the same way as UserAccountItem.GetRealSocialId. For example, "fb_777" yields
        /// "777", and an unbound value returns "nil".
        /// </summary>
        public string GetRealSocialId()
        {
            if (string.IsNullOrEmpty(m_SocialId) || m_SocialId.Equals(nil))
            {
                return nil;
            }
            string[] spiltStr = m_SocialId.Split('_');
            return spiltStr[1];
        }

        /// <summary>
        /// A human player gets m_Name. For an AI player, usingName records which AI name the cached
        /// pick in usingRobotName belongs to. A new pick is made only when m_Name differs from
        /// usingName, so repeated calls for the same AI return the same display name.
        /// </summary>
        public string GetRealName(ref string usingName, ref string usingRobotName)
        {
            if (IsAI())
            {
                if (!m_Name.Equals(usingName))
                {
                    // Half the time the name comes from the robot name config. Otherwise it is
                    // "guest" plus a seven-digit number in 1000000–9999998, because the upper
                    // bound is exclusive.
                    if (Random.value >= 0.5f)
                    {
                        List<int> ids = new List<int>(GameData.Instance().ConfigFileMgr.RobotNameCfg.Dict.Keys);
                        string robotName = string.Empty;
                        // Redraws until the name differs from the previous robot name. The Count >
                        // 1 guard stops the loop when the config has only one entry, and that
                        // single name is reused.
                        do
                        {
                            int randIndex = Random.Range(0, ids.Count);
                            robotName = GameData.Instance().ConfigFileMgr.RobotNameCfg[ids[randIndex]].m_Name;
                        }
                        while (robotName.Equals(usingRobotName) && ids.Count > 1);

                        usingName = m_Name;
                        usingRobotName = robotName;
                    }
                    else
                    {
                        usingName = m_Name;
                        usingRobotName = "guest" + Random.Range(1000000, 9999999);
                    }
                }
                return usingRobotName;
            }

            return m_Name;
        }

        /// <summary>
        /// 判断用户是否绑定了fb
        /// </summary>
        /// <returns><c>true</c>, if facebook was binded, <c>false</c> otherwise.</returns>
        public bool IsBindFackbook()
        {
            // Any value other than null, empty or "nil" counts as bound.
            if (string.IsNullOrEmpty(m_SocialId) || nil.Equals(m_SocialId)) {
                return false;        
            }  
            return true;
        }

        /// <summary>
        /// The parameterless constructor leaves m_Id null, so a fresh item counts as AI.
        /// </summary>
        public bool IsAI()
        {
            if (string.IsNullOrEmpty(m_Id) || m_Id.Equals(aiId))
            {
                return true;
            }
            return false;
        }
    }
}
