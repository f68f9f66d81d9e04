/*
 * Builds the schedule of push notifications and hands it to the platform in one call.
 * SetNotification passes the on/off setting to the platform. When notifications are on, it clears
 * the shared strNotificationInfo string and runs the rule methods. Each rule appends
 * "textId,time#" pairs, where textId indexes notificationText and time is server milliseconds
 * since 1970. The finished string is sent once at the end, and null is sent when notifications are
 * off. Free coins, time box and free crate are tried in that order and stop at the first that adds
 * a notice.
 */
using System;
using Sniper.Util;
using Sniper.FileType.UserItem;
using Sniper.FileType.ConfigItem;


namespace Sniper.Mgr{                                                                  //推送管理器
    
    public class NotificationMgr : BaseMgr<NotificationMgr>
    {
        #region Instance Function
        public NotificationMgr() { }
        #endregion 

        #region Fields
        public static String[] notificationText = new String[]
        {
            "What a nice day, come and enjoy a good time in Shooting Battle!", 
            "It’s time for the game, are you ready to begin the battle?", 
            "It’s time to show your skills on the shooting ground.", 
            "Challenge new opponent, win a big prize!", 
            "Come back and your opponent is waiting for you!",
            "Free Coins is ready for you!", 
            "The Silver Chest is ready. Check your new equipment.",
            "The Camouflage Chest is ready. Check your new equipment.", 
            "The Metal Chest is ready. Check your new equipment.",
            "The Toughened Chest is ready. Check your new equipment.",
            "Free Chest is ready.Come back and check it out.", 
            "The new gift is on sale, and more value offers are waiting for you.", 
            "Weekly league is over, Check your Reward!"
        };
        /// <summary>
        /// 5 * 60 * 1000 = 300000 ms, i.e. five minutes.
        /// </summary>
        public static long Min_Notifice_Interval_Time = 5 * 60 * 1000;//ms

        /*
         *  规则一：连续登陆间隔推送
         *  1 天 内容0
         *  2 天 内容1
         *  3 天 内容2
         *  6 天 内容3
         * 13 天 内容4
         */
        //线条一：连续登陆推送（推送时间晚上19-20点）  
        public static int[] standardTextIds = new int[] { 0, 0, 1, 2, 3, 4};
        /// <summary>
        /// Paired by index with standardTextIds. RecallStandard starts at index 1, so the 0-day
        /// entry is not used and notices fall 1, 2, 3, 6 and 13 days ahead with texts 0 to 4.
        /// </summary>
        public static int[] standardDays = new int[] { 0, 1, 2, 3, 6, 13};

        /*
         *  规则二：登陆获得免费金币推送
         *  金币获取未满
         *  内容5
         */
        public static int freeCoinsTextId = 5;

        /*
         *  规则三：登陆获得宝箱推送
         *  宝箱可领取或倒计时结束时推送 内容6-9 根据对应品质
         */
        public static int[] timeBoxTextIds = new int[] { 6, 7, 8, 9, 9};

        /*
         *  规则四：登陆获得免费宝箱推送
         *  宝箱时间到期
         *  内容10
         */
        public static int freeCrateTextId = 10;

        /*
         *  规则五：超值大礼包推送
         *  内容11
         */
        public static int superSaleTextId = 11;

        /*
         *  规则六：排位赛上届奖励推送
         *  奖励期开始时间
         *  内容12
         */
        public static int rankRewardTextId = 12;
        #endregion 

        #region Instance Function


        /// <summary>
        /// Static, so it is shared across instances; SetNotification clears it before the rules
        /// append to it.
        /// </summary>
        private static String strNotificationInfo = String.Empty;
        /// <summary>
        /// 与平台交互 textId 通知时间
        /// </summary>
        /// <param name="textId"></param>
        /// <param name="time_ms"></param>
        private void Interaction_Platform(int textId,long time_ms)
        {
            // Only appends to the string; nothing reaches the platform until SetNotification sends
            // it. Example: textId 5 at time 1000 appends "5,1000#".
            strNotificationInfo += textId + "," + time_ms + "#";
        }
        /// <summary>
        /// time_ms当日零点
        /// </summary>
        /// <param name="time_ms"></param>
        /// <returns></returns>
        private long DayZero(long time_ms)
        {
            // Rounds down to a multiple of 86400000 ms, which is midnight UTC for an epoch time.
            // Example: 90000000 becomes 86400000.
            long result = time_ms - (time_ms % (24 * 3600 * 1000));
            return result;
        }
        /// <summary>
        /// 限制最小通知间隔时间
        /// </summary>
        /// <param name="time_ms"></param>
        /// <returns></returns>
        private long LimitMinIntervalTime(long time_ms)
        {
            // Any time earlier than now plus five minutes is moved to now plus five minutes; later
            // times pass unchanged.
            return time_ms < TimeUtil.CurrentTimeMills_Server() + Min_Notifice_Interval_Time ? TimeUtil.CurrentTimeMills_Server() + Min_Notifice_Interval_Time : time_ms;
        }

        /// <summary>
        /// 推送设置
        /// 发送时只传这2个参数，miles为触发推送时间里距GMT时间1970.1.1的毫秒数
        /// 规划：列如：打开APP之后，此类自动检测有5个推送，并设置好了具体发送时间点miles1-miles5，平台也就接收了相应的5个时间点，以后就和APP无关
        /// 需求：规则检测1~6的结果，通过调用平台后台推送接口，传递相应处理好接口需要的参数。
        /// 要求：将检测到的结果传递给平台之前无需处理，最后一次性传递处理好的一串字符串指令给平台。最后平台就可以发推送了。
        /// </summary>
        public void SetNotification()
        {        
            // The on/off status is sent whether or not notifications are enabled.
            Platform.SetNotificationStatus(Game_SettingData.Notification);//开启或关闭推送
            
            if (Game_SettingData.Notification)//是否开启推送提醒
            { 
                //strNotificationInfo记录对应textId&时间，每次需要重新记录，以当前本地时间为准           
                strNotificationInfo = String.Empty;

                /* 规则一：连续登陆间隔推送 */
                RecallStandard();

                /* 规则二：登陆获得免费金币推送 */
                /* 规则三：登陆获得宝箱推送（没有免费金币推送时才检测）*/
                /* 规则四：登陆获得免费宝箱推送（没有免费金币推送和宝箱推送时才添加）*/
                if (!FreeCoins() && !TimeBox()) 
                { 
                    // Reached only when FreeCoins and TimeBox both return false, since && stops at
                    // the first true.
                    FreeCrate(); 
                }

                /* 规则五：超值大礼包推送 */
                SuperSale();

                /* 规则六：排位赛上届奖励推送 */
                RankReward();

                // Sends everything the rules collected, as one string.
                Platform.SetNotificationAlarm(strNotificationInfo);
            }
            else
            {
                Platform.SetNotificationAlarm(null);
            }
        }

        /* 六大规则检测 */
        /// <summary>
        /// 重检推送
        /// </summary>
        public void RecallStandard()
        {
            // Times are built from the UTC midnight of the current server day.
            long currentZero = DayZero(TimeUtil.CurrentTimeMills_Server());
            for (int i = 1, count = standardDays.Length; i < standardDays.Length; i++)
            {
                int textId = standardTextIds[i];
                // The bracket counts tenths of an hour, 360000 ms each: days*240 is whole days,
                // 190 is 19:00, and the random 0 to 9 adds 0 to 54 minutes. Example: 1 day with
                // random 3 gives midnight + 24 h + 19 h 18 min. The largest bracket, 13*240+199 =
                // 3319, times 360000 is about 1.19e9 and still fits in an int.
                long time_ms = currentZero + (standardDays[i] * 240 + 190 + UnityEngine.Random.Range(0, 10)) * 3600 * 100;//19:00~20:00 
                Interaction_Platform(textId, LimitMinIntervalTime( time_ms));
            }
        }

        /// <summary>
        /// 规则二：登陆获得免费金币推送
        /// 金币获取未满
        /// 内容5
        /// </summary>
        /// <returns></returns>
        public bool FreeCoins()
        {
            // When StoreMgr reports uncollected currency, one notice is scheduled five minutes
            // ahead, and returning true skips the box rules.
            if(BaseMgr<StoreMgr>.Instance.IsCurrencyNoCollect())
            {
                Interaction_Platform(freeCoinsTextId, TimeUtil.CurrentTimeMills_Server() + Min_Notifice_Interval_Time);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 规则三：登陆获得宝箱推送
        /// 宝箱可领取或倒计时结束时推送 内容6-9 根据对应品质
        /// </summary>
        /// <returns></returns>
        public bool TimeBox()
        {
            // First pass: only the first of slots 0 to 3 with m_StateLoc 100 is used, with a
            // notice five minutes ahead.
            for (int i = 0; i < 4; i++)
            {
                var timeBox = Game_PlayerAssetData.GetTimeBoxs(i);
                if (timeBox != null && timeBox.m_StateLoc == 100)
                {
                    // Quality is clamped to 0 to 4 before indexing, so out-of-range quality still
                    // picks a text; qualities 3 and 4 share text 9.
                    Interaction_Platform(timeBoxTextIds[UnityEngine.Mathf.Clamp(timeBox.m_BoxInfo.m_Quality, 0, timeBoxTextIds.Length - 1)], TimeUtil.CurrentTimeMills_Server() + Min_Notifice_Interval_Time);
                    return true;
                }
            }

            // The second pass runs only when no slot had state 100. The first slot with m_StateLoc
            // 2 is scheduled at now plus m_RemindTime, held at least five minutes ahead.
            for (int i = 0; i < 4; i++)
            {
                var timeBox = Game_PlayerAssetData.GetTimeBoxs(i);
                if (timeBox != null && timeBox.m_StateLoc == 2)
                {
                    Interaction_Platform(timeBoxTextIds[UnityEngine.Mathf.Clamp(timeBox.m_BoxInfo.m_Quality, 0, timeBoxTextIds.Length - 1)], LimitMinIntervalTime(TimeUtil.CurrentTimeMills_Server() + timeBox.m_RemindTime) );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 规则四：登陆获得免费宝箱推送
        /// 宝箱时间到期
        /// 内容10
        /// </summary>
        /// <returns></returns>
        public bool FreeCrate()
        {
            // Returns true whenever the status exists, so false only means it is null.
            if (Game_PlayerComData.CycleTimeRewardStatus != null)
            {
                // With boxes owned and a refresh time already before now in seconds, the notice
                // goes five minutes ahead; otherwise it is scheduled from m_RefreshTime.
                if (Game_PlayerComData.CycleTimeRewardStatus.m_OwnCnt > 0
                    && Game_PlayerComData.CycleTimeRewardStatus.m_RefreshTime < TimeUtil.CurrentTimeSeconds_Server())
                {
                    Interaction_Platform(freeCrateTextId, TimeUtil.CurrentTimeMills_Server() + Min_Notifice_Interval_Time);
                    return true;
                }
                else
                {
                    Interaction_Platform(freeCrateTextId, LimitMinIntervalTime(Game_PlayerComData.CycleTimeRewardStatus.m_RefreshTime));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 规则五：超值大礼包推送
        /// 内容11
        /// </summary>
        public void SuperSale()
        {
            // -1 marks that no package has been found yet.
            long endTime = -1L;
            for (int i = 0, count = Game_PlayerComData.StorePromotionItems.Count; i < count; i++)
            {
                if (Game_PlayerComData.StorePromotionItems[i].m_Type == (int)Item.ItemType.StoreTrigPmtPkg)
                {
                    GiftPkgCfgItem giftPkgCfgItem = Game_ConfigFileMgr.GiftPkgCfg[Game_PlayerComData.StorePromotionItems[i].m_Id];
                    // Keeps the smallest m_CD plus m_EndTime among StoreTrigPmtPkg promotions.
                    // Example: 1000+5000 and 200+9000 leave 6000.
                    if (endTime < 0 || endTime > giftPkgCfgItem.m_CD + Game_PlayerComData.StorePromotionItems[i].m_EndTime)
                    {
                        endTime = giftPkgCfgItem.m_CD + Game_PlayerComData.StorePromotionItems[i].m_EndTime;
                    }
                }
            }
            // Nothing is added when no such package exists.
            if (endTime > 0)
            {
                Interaction_Platform(superSaleTextId, LimitMinIntervalTime(endTime));
            }
        }

        /// <summary>
        /// 规则六：获得排位赛上届奖励推送 
        /// 奖励期开始时间
        /// </summary>
        public void RankReward()
        {
            // Needs a leaderboard state with a non-negative world rank.
            if (Game_PlayerComData.LocelLeaderboardState != null && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank >= 0)
            {
                // Same 19:00-plus-up-to-54-minutes pattern as RecallStandard, on the UTC day of
                // the season end. This time is not passed through LimitMinIntervalTime, so it can
                // lie in the past.
                Interaction_Platform(rankRewardTextId, DayZero(Game_PlayerComData.LocelLeaderboardState.m_SeasonEndTime) + (190 + UnityEngine.Random.Range(0, 10)) * 3600 * 100);//19:00~20:00
            }
        }
        #endregion 
    }
}
