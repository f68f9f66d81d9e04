/*
 * Relays arena match events to registered listeners and keeps a small per-arena hint flag in
 * GlobalData. SetGameInfo stores the current arena id, AI flag, target, carrier and position index
 * in fields, and OnCompleteGame, OnSingleScore and OnTotalScore stamp those fields onto every
 * payload they send, so SetGameInfo must run before them or listeners get the defaults (arena
 * 7001, not AI, -1 for the rest). OnEnterGame reads the equipped gun, sight and bullet configs to
 * work out gun and sight quality and the wind overflow. OnRefreshArenaState walks every configured
 * arena against the player's arena state and reports each one that is unlocked or at its cup
 * limit.
 */
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using System;
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper;
using Google.ProtocolBuffers;

namespace Sniper.Mgr{
    public class ArenaMgr : BaseMgr<ArenaMgr>{
        #region PlayerData
        private PlayerData Game_PlayerData
        {
            get { return GameData.Instance().PlayerData; }
        }
        private PlayerComData Game_PlayerComData
        {
            get { return GameData.Instance().PlayerComData; }
        }
        private ConfigFileDataMgr Game_ConfigFileMgr
        {
            get { return GameData.Instance().ConfigFileMgr; }
        }
        #endregion
        /// <summary>
        /// Multicast callback for OnRefreshArenaState, called with (arena state id, unlocked, cups
        /// at or above the configured maximum).
        /// </summary>
        private System.Action<int, bool, bool> onUnlock_FullCup;

        public delegate void Dele_EnterGame(int id, bool isAI, float windExceedValue, float rangeExceedValue, int quality_gun, int quality_sight);
        public delegate void DeleTargetPos_SingleScore(int id, bool isSelf, int value1, int value2, int value3, int value4, int value5);
        public delegate void DeleTargetPos_TotalScore(int id, bool isSelf, int value1, int value2, int value3, int value4);

        private Dele_EnterGame onEnterGame;
        private System.Action<int, bool, bool> onCompleteGame;
        private DeleTargetPos_SingleScore onSingleScore;
        private DeleTargetPos_TotalScore onTotalScore;
        private System.Action<int, bool> onMatchSuccess;
        
        /// <summary>
        /// Stored match context, overwritten as a group by SetGameInfo; these initial values are
        /// what listeners receive if no SetGameInfo call has happened yet.
        /// </summary>
        private int m_ArenaId = 7001;
        private bool m_IsAI = false;
        
        /// <summary>
        /// Target, carrier and position index of the current match; they are forwarded unchanged as
        /// value1 to value3 of the score delegates.
        /// </summary>
        private int m_TargetId = -1;
        private int m_CarrierId = -1;
        private int m_PositionIndex = -1;
        /// <summary>
        /// 进入竞技场时，玩家的弹丸抗风 参数传过来的是溢出量
        /// </summary>
        public void OnEnterGame(float windVal, float rangeExceedValue){
            // Each lookup is keyed by the id of the equipped item, so the player's equipped weapon
            // and its gun, sight and bullet must already be set before a match starts.
            var gunItem = Game_ConfigFileMgr.GunCfg[Game_PlayerData.m_EquippedWeaponItem.m_Gun.m_Id];
            var sightItem = Game_ConfigFileMgr.SightCfg[Game_PlayerData.m_EquippedWeaponItem.m_Sight.m_Id];
            var bulletItem = Game_ConfigFileMgr.BulletCfg[Game_PlayerData.m_EquippedWeaponItem.m_Bullet.m_Id];
            // Qualities fall back to 1 when the config lookup yields null.
            int quality_gun = 1;
            int quality_sight = 1;
            // -1 is left in place only when no bullet config is found; a real overflow is never
            // negative because of the clamp below.
            var windExceedVal = -1f;
            if (gunItem != null) {
                quality_gun = gunItem.m_Quality;
            }
            if (sightItem != null) {
                quality_sight = sightItem.m_Quality;
            }
            if (bulletItem != null) {
                // Overflow is the part of the wind that the bullet's anti-wind does not cover:
                // wind 5 with anti-wind 3 gives 2, while wind 2 with anti-wind 3 clamps to 0.
                windExceedVal = Mathf.Clamp(windVal - bulletItem.m_Antiwind, 0, float.MaxValue);
            }
            if (onEnterGame != null)
                onEnterGame(m_ArenaId, m_IsAI, windExceedVal, rangeExceedValue, quality_gun, quality_sight);
        }

        public void OnCompleteGame(bool isWin)
        {
            if (onCompleteGame != null)
                onCompleteGame(m_ArenaId, m_IsAI, isWin);
        }

        /// <summary>
        /// Sends the stored arena, target, carrier and position with the hit's score times and
        /// score, which reach the listener as value4 and value5.
        /// </summary>
        public void OnSingleScore(bool isSelf, int scoreTimes, int score)
        {
            if (onSingleScore != null)
                onSingleScore(m_ArenaId, isSelf, m_TargetId,m_CarrierId,m_PositionIndex, scoreTimes, score);
        }

        /// <summary>
        /// Same as OnSingleScore, but the total score arrives as value4.
        /// </summary>
        public void OnTotalScore(bool isSelf, int score)
        {
            if (onTotalScore != null)
                onTotalScore(m_ArenaId, isSelf, m_TargetId, m_CarrierId, m_PositionIndex, score);
        }

        /// <summary>
        /// Forwards its own arguments as given; it does not read or update the stored match fields,
        /// so SetGameInfo still has to be called separately.
        /// </summary>
        public void OnMatchSuccess(int arenaId, bool isAI)
        {
            if (onMatchSuccess != null)
                onMatchSuccess(arenaId, isAI);
        }

        /// <summary>
        /// Overwrites all five match fields together; the values remain in place until the next
        /// call, so a later match that skips this call reports the previous match's context.
        /// </summary>
        public void SetGameInfo(int arenaId, bool isAI, int targetId, int carrierId, int positionIndex)
        {
            m_ArenaId = arenaId;
            m_IsAI = isAI;
            m_TargetId = targetId;
            m_CarrierId = carrierId;
            m_PositionIndex = positionIndex;
        }

        public void OnRefreshArenaState()
        {
            // Arenas that have a config entry but no state item are skipped and never reported.
            foreach (ArenaCfgItem arenaCfgItem in Game_ConfigFileMgr.ArenaCfg.Dict.Values){
                ArenaStateItem arenaStateItem = Game_PlayerComData.GetArenaStateItem((int)arenaCfgItem.m_Id);
                if (arenaStateItem != null){
                    bool unlock = arenaStateItem.m_Unlock;
                    // Full means the stored cups reached the configured maximum, for example 30
                    // cups with a max of 30; a count above the max also counts as full.
                    bool full_cup = arenaStateItem.m_Cup >= arenaCfgItem.m_CupMax;
                    if(unlock || full_cup){
                        if (onUnlock_FullCup != null)
                            onUnlock_FullCup(arenaStateItem.m_Id, unlock, full_cup);
                    }
                }
            }
        }

        #region 缓存
        /// <summary>
        /// Prefix for the per-arena key; arena 7001 is stored under this text followed by "7001".
        /// </summary>
        private static string Arena_RangeExceedHint_Key = "Arena_RangeExceedHint_Key";
        public void SetArenaRangeExceedHint(int arenaId){
            // Stores 1, but IsCompleteArenaRangeExceedHint only checks that the key exists, so the
            // stored value itself is never read here.
            GlobalData.SetData((Arena_RangeExceedHint_Key +arenaId), 1);
        }
        public bool IsCompleteArenaRangeExceedHint(int arenaId){
            return GlobalData.HasData(Arena_RangeExceedHint_Key + arenaId);
        }
        #endregion

        #region 事件监听
        /// <summary>
        /// 注册竞技场解锁、满杯监听
        /// </summary>
        public bool RegisterOnUnlock_FullCupListener(System.Action<int, bool, bool> listener){
            if (listener == null)
                return false;
            onUnlock_FullCup += listener;
            return true;
        }
        /// <summary>
        /// For a null listener this returns true, while every other unregister method in this class
        /// returns false.
        /// </summary>
        public bool UnRegisterOnUnlock_FullCupListener(System.Action<int, bool, bool> listener)
        {
            if (listener == null)
                return true;
            onUnlock_FullCup -= listener;
            return true;
        }

        /// <summary>
        /// Listeners receive (arena id, AI flag, wind overflow, range overflow, gun quality, sight
        /// quality) from OnEnterGame.
        /// </summary>
        public bool RegisterOnEnterGameListener(Dele_EnterGame listener)
        {
            if (listener == null)
                return false;
            onEnterGame += listener;
            return true;
        }

        public bool UnRegisterOnEnterGameListener(Dele_EnterGame listener)
        {
            if (listener == null)
                return false;
            onEnterGame -= listener;
            return true;
        }

        public bool RegisterOnCompleteGameListener(System.Action<int, bool, bool> listener)
        {
            if (listener == null)
                return false;
            onCompleteGame += listener;
            return true;
        }

        public bool UnRegisterOnCompleteGameListener(System.Action<int, bool, bool> listener)
        {
            if (listener == null)
                return false;
            onCompleteGame -= listener;
            return true;
        }

        public bool RegisterOnSingleScoreListener(DeleTargetPos_SingleScore listener)
        {
            if (listener == null)
                return false;
            onSingleScore += listener;
            return true;
        }

        public bool UnRegisterOnSingleScoreListener(DeleTargetPos_SingleScore listener)
        {
            if (listener == null)
                return false;
            onSingleScore -= listener;
            return true;
        }

        public bool RegisterOnTotalScoreListener(DeleTargetPos_TotalScore listener)
        {
            if (listener == null)
                return false;
            onTotalScore += listener;
            return true;
        }

        public bool UnRegisterOnTotalScoreListener(DeleTargetPos_TotalScore listener)
        {
            if (listener == null)
                return false;
            onTotalScore -= listener;
            return true;
        }

        public bool RegisterOnMatchSuccessListener(System.Action<int, bool> listener)
        {
            if (listener == null)
                return false;
            onMatchSuccess += listener;
            return true;
        }

        public bool UnRegisterOnMatchSuccessListener(System.Action<int, bool> listener)
        {
            if (listener == null)
                return false;
            onMatchSuccess -= listener;
            return true;
        }
        #endregion
    }
}
