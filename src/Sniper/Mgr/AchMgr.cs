/*
 * Counts achievements that are completed but not yet rewarded, and passes claim events on to
 * registered listeners. The count depends on the achievement-status response in the shared net
 * data having reached SUCCESS. Until then, asking for the count sends a status request instead and
 * returns 0. SendMsg sends nothing while a response is already in flight or done, so callers can
 * poll freely.
 */
using System;
using Sniper.FileType.UserItem;

namespace Sniper.Mgr
{
    public class AchMgr : BaseMgr<AchMgr>
    {
        private Action<int> onClaimAch;

        private PlayerComData Game_PlayerComData {
            get { return GameData.Instance().PlayerComData; }
        }

        private NetData Game_NetData {
            get { return GameData.Instance().NetData; }
        }

        private NetMgr m_NetMgr {
            get { return SniperNetWork.Instance.NetMgr; }
        }

        /// <summary>
        /// Returns 0 until the status response has succeeded. An entry is counted only when its
        /// state is 3, it is completed and its reward is not yet taken.
        /// </summary>
        public int GetCompletedAndNoRewarded()
        {
            int num = 0;
            if (Game_NetData.Event_CCGetAchStatusResponse.Real_NetDataState != NetDataState.SUCCESS) {
                SendMsg();
            } else {
                foreach (AchStateItem item in Game_PlayerComData.AchStates.Values) {
                    if (item.m_State == 3 && !item.m_Rewarded && item.m_Completed) {
                        num++;
                    }
                }
            }
            return num;
        }

        public void SendMsg()
        {
            // Returns early on SUCCESS or RUNNING, so repeated polls from
            // GetCompletedAndNoRewarded send no request while one is pending or after one has
            // succeeded.
            if (Game_NetData.Event_CCGetAchStatusResponse.Real_NetDataState == NetDataState.SUCCESS || Game_NetData.Event_CCGetAchStatusResponse.Real_NetDataState == NetDataState.RUNNING) {
                return;
            }
            Game_NetData.Event_CCGetAchStatusResponse.Handle_Request();
            m_NetMgr.SendGetAchStatusRequest();
        }

        public void OnClaimAch(int achId)
        {
            if (onClaimAch != null) {
                onClaimAch(achId);
            }
        }

        /// <summary>
        /// A null listener is refused with false. Adding the same delegate twice makes it fire
        /// twice, and each unregister removes one copy.
        /// </summary>
        public bool RegisterOnClaimAchListener(Action<int> listener)
        {
            if (listener == null) { return false; }
            onClaimAch += listener;
            return true;
        }

        public bool UnRegisterOnClaimAchListener(Action<int> listener)
        {
            if (listener == null) { return false; }
            onClaimAch -= listener;
            return true;
        }
    }
}
