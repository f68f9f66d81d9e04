/*
 * Supplies the fixed array of 20 avatar entries shown on the matching screen. The constructor
 * fills them with numbered ids and random avatars. Asking for the array also requests random
 * social ids from the server. When an Ok response arrives, the first entries receive those ids,
 * the array is shuffled in place and onRefresh listeners are told to redraw. Callers get the same
 * array instance each time, so they see these changes without asking again.
 */
using System;
using System.Collections.Generic;
using Sniper.Avatar;
using Sniper.FileType.UserItem;
using Sniper.Util;


namespace Sniper.Mgr{                                                                  //匹配用户头像管理器
    public class MatchAvatarMgr : BaseMgr<MatchAvatarMgr>
    {
        #region Fields
        private const int Matching_Count = 20;
        /// <summary>
        /// At most this many entries get a social id, even if the server returns more.
        /// </summary>
        private const int SocialId_Count = 12;
        private SimpleUserData[] list_SimpleUserData = new SimpleUserData[Matching_Count];
        private List<string> list_social_ids;
        private Action onRefresh;
        #endregion 

        #region Instance Function
        public MatchAvatarMgr()
        {
            for (int i = 0; i < Matching_Count; i++)
            {
                // Ids are the index zero-padded to six digits; for example, 7 becomes "000007".
                list_SimpleUserData[i] = new SimpleUserData()
                {
                    m_Id = string.Format("{0:000000}",i),
                    m_AvatarId = AvatarMgr.Instance.RandomAvatarId()
                };
            }
        }

        /// <summary>
        /// 获得 匹配界面头像数据组 
        /// </summary>
        /// <returns></returns>
        public SimpleUserData[] GetSearchMatchSimpleUserData()
        {
            // Triggers the social-id request but returns the current array at once; updates arrive
            // later through Handle_GetRandomSocialIds and onRefresh.
            SendMsg_GetRandomSocialIds();
            return list_SimpleUserData;
        }

        /// <summary>
        /// 发送 随机Gamecenter好友 消息
        /// </summary>
        public void SendMsg_GetRandomSocialIds()
        {
            // No request is sent while one is RUNNING or after an OK response, so after one OK
            // response later calls send nothing.
            if (Game_NetData.Event_CCGetRandomSocialIdsResponse.Real_NetDataState != NetDataState.RESPONSE_OK
                            && Game_NetData.Event_CCGetRandomSocialIdsResponse.Real_NetDataState != NetDataState.RUNNING)
            {
                m_NetMgr.SendGetRandomSocialIdsRequest();
            }
        }

        /// <summary>
        /// 处理 获得随机Gamecenter好友 响应
        /// </summary>
        /// <param name="reaponse"></param>
        public void Handle_GetRandomSocialIds(ProtoBuf.CCGetRandomSocialIdsResponse reaponse)
        {
            if (reaponse == null) { return; }

            // Any result other than Ok leaves the entries and the stored id list unchanged.
            var res = (State.ResponseResult)(reaponse.Result);
            switch (res)
            {
                case State.ResponseResult.Ok:

                    // A fresh list replaces the old one rather than adding to it.
                    list_social_ids = new List<string>();
                    list_social_ids.AddRange(reaponse.SocialIdsList);
                    Add_SocialId_To_SimpleUserData();

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 将随机好友的SocialId刷新到匹配界面
        /// </summary>
        private void Add_SocialId_To_SimpleUserData()
        {
            if (list_social_ids == null) { return; }

            // Fills positions 0 through min(12, id count) - 1; for example, 5 ids set positions 0
            // to 4 and the rest keep their random avatars. After a shuffle these positions hold
            // different entries, so a later response overwrites whichever entries sit there then.
            for (int i = 0; i < SocialId_Count && i < Matching_Count; i++)
            {
                if (i < list_social_ids.Count)
                {
                    list_SimpleUserData[i].m_AvatarId = 0;
                    list_SimpleUserData[i].m_SocialId = list_social_ids[i];
                }
            }

            // The shuffle mixes social-id entries among the placeholder ones before listeners
            // redraw.
            Shuffle();

            if (onRefresh != null ) { onRefresh(); }
        }

		public void Shuffle()
        {
            // Swaps each position with a random later one. Random.Range with ints excludes its
            // upper bound, so the partner is in first+1 to end-1 and no entry stays where it was.
            for (int first = 0, end = list_SimpleUserData.Length; first < end - 1; first++)
            {
                Int32 rightNumber = UnityEngine.Random.Range(first + 1, end);
                var temp = list_SimpleUserData[first];
                list_SimpleUserData[first] = list_SimpleUserData[rightNumber];
                list_SimpleUserData[rightNumber] = temp;
            }
        }
        #endregion 

        #region Callback Function
        /// <summary>
        /// 注册和取消 匹配界面刷新 事件
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="isRegister"></param>
        /// <returns></returns>
        public bool Do_OnRefresh(Action listener, bool isRegister)
        {
            // False only for a null listener. Removing an absent listener does nothing, and adding
            // one twice makes it run twice.
            if (listener == null) { return false; }

            if (isRegister)
            { onRefresh += listener; }
            else
            { onRefresh -= listener; }
            return true;
        }
        #endregion 
    }
}
