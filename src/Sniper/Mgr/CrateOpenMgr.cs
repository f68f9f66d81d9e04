/*
 * Runs the crate-opening flow. It picks an owned box, sends an open request and stores the
 * server's result. Once that result is Ok, it waits until the main UI scene is loaded and no
 * reward window is up, then enables the open-crate panel. Finished openings sit in a first-in,
 * first-out queue of box-plus-rewards entries that callers peek, dequeue and enqueue. Three
 * listener lists let UI code react to crate clicks and to the reward and open-crate windows
 * closing, and the To_ methods raise them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper.Util;
using Sniper.FileType.UserItem;


namespace Sniper.Mgr{                                                                  //箱子开启管理器
    public class CrateOpenMgr : BaseMgr<CrateOpenMgr>
    {
        #region V, AQ, NT, IU, DM
        /// <summary>
        /// One queued opening: the box that was opened and the rewards it gave.
        /// </summary>
        public class CrateOpenItem
        {
            public ComItem m_OpenBoxItem;
            public List<RewardItem> m_OpenBox_RewardItems;

            public CrateOpenItem(ComItem openBoxItem, List<RewardItem> openBox_RewardItems)
            {
                // Stores a new ComItem built from the argument rather than the caller's instance.
                // The reward list on the next line is kept by reference, so later edits to that
                // list show in the queued entry.
                m_OpenBoxItem = new ComItem(openBoxItem);
                m_OpenBox_RewardItems = openBox_RewardItems;
            }
        }

        /// <summary>
        /// Created lazily by the first AddCrateOpenItem; until then GetCrateOpenItem and
        /// RemoveCrateOpenItem return null.
        /// </summary>
        private Queue<CrateOpenItem> queue_CrateOpenItem;
        /// <summary>
        /// Starts as LocalTimeOut, so UpdateUICrateOpen does nothing until a response handler
        /// stores Ok.
        /// </summary>
        private State.ResponseResult currentResponseResult = State.ResponseResult.LocalTimeOut;
        #endregion 
        
        #region Instance Function  
        public CrateOpenMgr() 
        {
            this.currentOpenBoxItem = new ComItem();
        }

        private PlayerAssetData Game_PlayerAssetData { get { return GameData.Instance().PlayerAssetData; } }
        private PlayerComData Game_PlayerComData { get { return GameData.Instance().PlayerComData; } }
        private NetMgr m_NetMgr { get { return SniperNetWork.Instance.NetMgr; } }

        public void Dispose()
        {
            // Only clears the instance field; the queue, listeners and stored result on this
            // object are left as they are.
            instance = null;
        }

        /// <summary>
        /// Set by UpdateOpenCrate to the type and id of the box sent for opening, always with a
        /// count of 1.
        /// </summary>
        public ComItem currentOpenBoxItem;
        private bool isGetRewardWindowState = false; //是否为领取宝箱的窗口状态，阻止Crate弹出
        public bool IsGetRewardWindowState
        {
            get { return isGetRewardWindowState; }
            set { isGetRewardWindowState = value; }
        }

        public void To_OnClickCrateVs(ButtonBase buttonBase, int localId, State.BoxTimeState boxTimeState)
        { if (onClickCrateVs != null) { onClickCrateVs(buttonBase, localId, boxTimeState); } }

        public void To_OnGetRewardWindowClose()
        {
            // The flag is cleared before listeners run, so a listener that checks
            // IsOpenCrateShowState already sees the reward window as gone.
            IsGetRewardWindowState = false;
            if (onGetRewardWindowClose != null) { onGetRewardWindowClose(); }
        }

        public void To_OnOpenCrateWindowClose()
        {
            if (onOpenCrateWindowClose != null) { onOpenCrateWindowClose(); }
        }

        public bool IsOpenCrateShowState
        {
            get
            {
                // True only when the loaded scene is the main UI scene and no reward window is
                // marked open. EnableUICrateOpen polls this before showing the panel, so either
                // condition failing holds the panel back.
                if (UnityEngine.Application.loadedLevelName.Equals(SceneNameUtil.MainUIScene) && !IsGetRewardWindowState)
                {
                    return true;
                }

                return false;
            }
        }

        public void SendRefreshCycleTimeMsg()
        {
            // Skips sending while the cycle-time reward response is RUNNING, so repeated calls do
            // not stack requests.
            if (Game_NetData.Event_CCGetCycleTimeRewardResponse.Real_NetDataState != NetDataState.RUNNING)
            {
                m_NetMgr.SendGetCycleTimeRewardStatusRequest();
                Game_NetData.Event_CCGetCycleTimeRewardResponse.Handle_Request();
            }
        }

        #region 消息回调
        public void RequestMsg(int magCode)
        {
            // Any call marks the result ErrorInvalid, which falls into the default branch of
            // UpdateUICrateOpen and so keeps the panel from opening; magCode is not read.
            this.currentResponseResult = State.ResponseResult.ErrorInvalid;
        }

        /// <summary>
        /// 开启宝箱倒计时宝箱 响应
        /// </summary>
        /// <param name="m_ResponseResult"></param>
        public void Handle_OpenTimeBox(State.ResponseResult responseResult)
        {
            // Both open handlers write the same field, so whichever response arrives last decides
            // what UpdateUICrateOpen does.
            currentResponseResult = responseResult;
            switch (responseResult)
            {
                case State.ResponseResult.Ok:
                    break;
                case State.ResponseResult.LocalTimeOut:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 开启拥有的宝箱 响应
        /// </summary>
        /// <param name="m_ResponseResult"></param>
        public void Handle_OpenBox(State.ResponseResult responseResult)
        {
            currentResponseResult = responseResult;
            switch (responseResult)
            {
                case State.ResponseResult.Ok:
                    break;
                case State.ResponseResult.LocalTimeOut:
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 获得箱子开启队列里的队首项
        /// </summary>
        /// <returns></returns>
        public CrateOpenItem GetCrateOpenItem()
        {
            // Peek leaves the entry in place, so repeated calls return the same item until
            // RemoveCrateOpenItem dequeues it.
            if (queue_CrateOpenItem == null || queue_CrateOpenItem.Count == 0)
            { return null; }

            return queue_CrateOpenItem.Peek();
        }

        /// <summary>
        /// 移除并返回箱子开启队列里的队首项
        /// </summary>
        /// <returns></returns>
        public CrateOpenItem RemoveCrateOpenItem()
        {
            if (queue_CrateOpenItem == null || queue_CrateOpenItem.Count == 0)
            { return null; }

            return queue_CrateOpenItem.Dequeue();
        }

        /// <summary>
        /// 添加一个开启箱子队列里的队项
        /// </summary>
        /// <param name="openBoxItem"></param>
        /// <param name="openBox_RewardItems"></param>
        public void AddCrateOpenItem(ComItem openBoxItem, List<RewardItem> openBox_RewardItems)
        {
            if (queue_CrateOpenItem == null)
            { queue_CrateOpenItem = new Queue<CrateOpenItem>(); }

            // Appended at the tail, so openings are served first in, first out.
            queue_CrateOpenItem.Enqueue(new CrateOpenItem(openBoxItem, openBox_RewardItems));
        }
        #endregion 

        #region Update Function
        /// <summary>
        /// 更新开启箱子UI
        /// </summary>
        public void UpdateUICrateOpen()
        {
            // Only Ok leads to the panel. The result is not reset here, so later calls still see
            // Ok and rely on the IsShowing check to avoid enabling a panel already shown.
            switch(currentResponseResult)
            {
                case State.ResponseResult.Ok:
                    if (!UIMgr.Instance.IsShowing(UIMgr.UIPanelType.UIOpenCrate))
                    { MonoHelper.MyStartCoroutine(EnableUICrateOpen()); }
                    break;
                case State.ResponseResult.LocalTimeOut:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 更新开启箱子
        /// </summary>
        public void UpdateOpenCrate()
        {
            // Walks box slots from index 0 until GetComBox returns null or a slot with a positive
            // count is found. Example: slot 0 has m_Num 0 and slot 1 has 3, so slot 1 is chosen;
            // if every slot is empty, the loop ends on null.
            int iterCnt = 0;
            ComBoxItem comBoxItem;
            while ((comBoxItem = Game_PlayerAssetData.GetComBox(iterCnt++)) != null)
            {
                if (comBoxItem.m_Num > 0)
                { break; }
            }

            // Null here means no box had a count above zero, so nothing is sent. Otherwise exactly
            // one box of that type and id is requested, and currentOpenBoxItem records the same
            // triple.
            if (comBoxItem != null)
            {
                currentOpenBoxItem.UpdateData(comBoxItem.m_Type, comBoxItem.m_Id, 1);
                m_NetMgr.SendOpenBoxRequest(comBoxItem.m_Type, comBoxItem.m_Id, 1);
            }
        }

        /// <summary>
        /// 开启宝箱窗口
        /// </summary>
        /// <returns></returns>
        private IEnumerator EnableUICrateOpen()
        {
            // Rechecks IsOpenCrateShowState on each resume until it holds, then enables the panel
            // once and leaves. The zero-second wait yields to a later frame instead of blocking.
            while (true)
            {
                if (IsOpenCrateShowState)
                {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIOpenCrate, UIMgr.UIPanelMode.Panel);
                    break;
                }
                yield return new UnityEngine.WaitForSeconds(0f);
            }

            yield return new UnityEngine.WaitForSeconds(0f);
        }
        #endregion 

        #region Callback Function
        /// <summary>
        /// 注册和取消 点击宝箱 事件
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="isRegister"></param>
        /// <returns></returns>
        public bool Do_OnClickCrateVs(Action<ButtonBase, int, State.BoxTimeState> listener, bool isRegister)
        {
            // A null listener is refused with false. Otherwise true is returned even if nothing
            // changed: removing a delegate that was never added does nothing, and adding one twice
            // makes it run twice.
            if (listener == null) { return false; }

            if (isRegister)
            { onClickCrateVs += listener; }
            else
            { onClickCrateVs -= listener; }
            return true;
        }

        /// <summary>
        /// 注册和取消 获取宝箱奖励 窗口关闭事件
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="isRegister"></param>
        /// <returns></returns>
        public bool Do_OnGetRewardWindowClose(Action listener, bool isRegister)
        {
            // Same rules as Do_OnClickCrateVs: false only for a null listener.
            if (listener == null) { return false; }

            if (isRegister)
            { onGetRewardWindowClose += listener; }
            else
            { onGetRewardWindowClose -= listener; }
            return true;
        }

        /// <summary>
        /// 注册和取消 开启宝箱 窗口关闭事件
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="isRegister"></param>
        /// <returns></returns>
        public bool Do_OnOpenCrateWindowClose(Action listener, bool isRegister)
        {
            // Same rules as Do_OnClickCrateVs: false only for a null listener.
            if (listener == null) { return false; }

            if (isRegister)
            { onOpenCrateWindowClose += listener; }
            else
            { onOpenCrateWindowClose -= listener; }
            return true;
        }

        /// <summary>
        /// Multicast delegates that stay null while no listener is registered; the To_ methods
        /// check for null before invoking.
        /// </summary>
        private Action<ButtonBase, int, State.BoxTimeState> onClickCrateVs;
        private Action onGetRewardWindowClose;
        private Action onOpenCrateWindowClose;
        #endregion 
    }
}
