/*
 * Passes timed box events to listeners and records, for each of four location slots, whether the
 * next box opened there should take ad time into account. A caller marks a slot with SetVsBoxAds,
 * and Handle_TimeBoxResponse then reports a successful response together with that slot's flag and
 * clears the flag for op types 1 and 2. Get events are raised only when something calls
 * OnVsBoxGet.
 */
using UnityEngine;
using Sniper.ProtoBuf;
using Sniper.FileType.UserItem;
using static Item;

using Sniper.FileType.ConfigItem;

namespace Sniper.Mgr
{
    public class BoxMgr : BaseMgr<BoxMgr>
    {
        #region VS宝箱是否在广告计算内
        /// <summary>
        /// VS宝箱LocID索引对应是否需要算广告时长
        /// </summary>
        private bool[] isVsBoxAds = new bool[4];
        #endregion
        #region 事件监听
        /// <summary>
        /// 领取时长宝箱（PVE、VS）
        /// </summary>
        private System.Action<int> onVsBoxGet;
        /// <summary>
        /// 开启时长宝箱（PVE、VS）
        /// </summary>
        private System.Action<int, State.BoxTimeOpenType, bool> onVsBoxOpen;
        #endregion

        #region 事件方法
        public void OnVsBoxGet(int vsBoxId)
        {
            if (onVsBoxGet != null)
                onVsBoxGet(vsBoxId);
        }

        public void OnVsBoxOpen(int vsBoxId, State.BoxTimeOpenType boxTimeOpenType, bool isAds)
        {
            if (onVsBoxOpen != null)
                onVsBoxOpen(vsBoxId, boxTimeOpenType, isAds);
        }
        #endregion

        #region 缓存
        /// <summary>
        /// 开启VS宝箱（LocId）时秒数是否需要考虑广告
        /// </summary>
        public void SetVsBoxAds(int localId)
        {
            // Clamping keeps the index in bounds: 5 maps to 3 and -1 maps to 0, so out-of-range
            // ids share an end slot.
            localId = Mathf.Clamp(localId, 0, 3);
            isVsBoxAds[localId] = true;
        }
        #endregion
        public void Handle_TimeBoxResponse(CCHandleTimeBoxResponse response)
        {
            if (response == null)
                return;
            // A non-zero result returns without notifying listeners and leaves the ad flags
            // unchanged.
            if (response.Result == 0)
            {
                // The flag is read before it is cleared below, so listeners still see the value
                // that SetVsBoxAds set for this open.
                OnVsBoxOpen(response.TimeBoxItem.Id, (State.BoxTimeOpenType)response.OpType, isVsBoxAds[Mathf.Clamp(response.TimeBoxItem.LocId, 0, 3)]);
                // For other op types the flag stays set and carries over to the next response for
                // that slot.
                if (response.OpType == 1 || response.OpType == 2)
                {
                    //需要广告的宝箱局部ID索引对应为false
                    isVsBoxAds[Mathf.Clamp(response.TimeBoxItem.LocId, 0, isVsBoxAds.Length - 1)] = false;
                }
            }
        }

        #region 事件监听
        /// <summary>
        /// 注册领取时长宝箱（PVE、VS）监听
        /// </summary>
        public bool RegisterOnVsBoxGetListener(System.Action<int> listener)
        {
            if (listener == null)
                return false;
            onVsBoxGet += listener;
            return true;
        }

        public bool UnRegisterOnVsBoxGetListener(System.Action<int> listener)
        {
            if (listener == null)
                return false;
            onVsBoxGet -= listener;
            return true;
        }

        /// <summary>
        /// 注册开启时长宝箱（PVE、VS）监听
        /// </summary>
        public bool RegisterOnVsBoxOpenGetListener(System.Action<int, State.BoxTimeOpenType, bool> listener)
        {
            if (listener == null)
                return false;
            onVsBoxOpen += listener;
            return true;
        }

        public bool UnRegisterOnVsBoxOpenGetListener(System.Action<int, State.BoxTimeOpenType, bool> listener)
        {
            if (listener == null)
                return false;
            onVsBoxOpen -= listener;
            return true;
        }
        #endregion
    }
}
