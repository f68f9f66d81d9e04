/*
 * Relays stage entry and completion to registered listeners. Entering a stage looks up the
 * equipped gun and sight in config and passes their qualities along with the stage id. Completing
 * a stage passes the stage id and star count. Listeners are added and removed through paired
 * Register and UnRegister methods that refuse null.
 */
using System;
using Sniper.Util;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;


namespace Sniper.Mgr{                                                                  //闯关管理器
    public class OfflineMgr : BaseMgr<OfflineMgr>
    {
        #region Instance Function
        public OfflineMgr() { }

        private PlayerData Game_PlayerData { get { return GameData.Instance().PlayerData; } }
        private ConfigFileDataMgr Game_ConfigFileMgr { get { return GameData.Instance().ConfigFileMgr; } }

        /// <summary>
        /// 进入闯关地图
        /// </summary>
        /// <param name="stageId"></param>
        public void OnEnterOfflineGame(int stageId)
        { 
            // Config lookups by the equipped gun and sight ids; if either returns null, or no
            // listener is registered, the event is not raised.
            var gunItem = Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id];
            var sightItem = Game_ConfigFileMgr.SightCfg[Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id];
            // Listeners receive the stage id, gun quality and sight quality, in that order.
            if (gunItem != null && sightItem != null
                && onEnterOfflineGame != null)
            { onEnterOfflineGame(stageId,gunItem.m_Quality, sightItem.m_Quality); }
        }

        /// <summary>
        /// 完成闯关地图
        /// </summary>
        /// <param name="stageId">stageId</param>
        /// <param name="starNum">星数</param>
        public void OnCompleteOfflineGame(int stageId, int starNum)
        {
            // Nothing happens when no listener is registered; starNum is passed through unchecked.
            if (onCompleteOfflineGame != null) 
            { 
                onCompleteOfflineGame(stageId,starNum); 
            }
        }


        /// <summary>
        /// 注册 进入OfflineGame 事件监听
        /// (枪, 瞄准镜)
        /// </summary>
        /// <param name="listener"></param>
        /// <returns>如果没有添加成功返回false</returns>
        public bool RegisterOnEnterOfflineGameListener(Action<int, int, int> listener)
        {
            // Returns false only for a null listener; adding the same listener twice makes it run
            // twice per entry.
            if (listener == null) { return false; }
            onEnterOfflineGame += listener;

            return true;
        }

        /// <summary>
        /// 注销 进入OfflineGame 事件监听
        /// </summary>
        /// <param name="listener"></param>
        /// <returns>如果没有注销成功返回false</returns>
        public bool UnRegisterOnEnterOfflineGameListener(Action<int,int,int> listener)
        {
            // Removing a listener that was never added does nothing and still returns true.
            if (listener == null) { return false; }
            onEnterOfflineGame -= listener;

            return true;
        }


        /// <summary>
        /// 注册 完成OfflineGame 事件监听
        /// </summary>
        /// <param name="listener"></param>
        /// <returns>如果没有添加成功返回false</returns>
        public bool RegisterOnCompleteOfflineGameListener(Action<int,int> listener)
        {
            // Same rules as the entry listener: false only for null, and duplicates run twice.
            if (listener == null) { return false; }
            onCompleteOfflineGame += listener;

            return true;
        }

        /// <summary>
        /// 注销 完成OfflineGame 事件监听
        /// </summary>
        /// <param name="listener"></param>
        /// <returns>如果没有注销成功返回false</returns>
        public bool UnRegisterOnCompleteOfflineGameListener(Action<int,int> listener)
        {
            // Removing an absent listener does nothing and still returns true.
            if (listener == null) { return false; }
            onCompleteOfflineGame -= listener;

            return true;
        }
        #endregion

        #region Callback Function
        /// <summary>
        /// Null until a listener is added, and null again after the last one is removed, which is
        /// why both raisers check for null.
        /// </summary>
        private Action<int, int, int> onEnterOfflineGame;
        private Action<int, int> onCompleteOfflineGame;
        #endregion
    }
}
