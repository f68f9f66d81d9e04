/*
 * Defines the program's text identifiers as public string constants, grouped by region into window
 * titles, button captions, general labels, weapon property names and informational messages, so
 * other code can refer to them by name instead of writing the literals out. The class has no
 * fields, methods or state, and every member is a compile-time const. Each reference is therefore
 * replaced by its literal when the calling code is compiled, and these constants can also be used
 * as switch case labels and attribute arguments. Most values repeat their constant's name exactly,
 * but several do not, so anything matched against stored text must use the value rather than the
 * identifier.
 */
using UnityEngine;

/// <summary>
/// Constants are read as LanguageVar.Name without an instance; because they are const, code in
/// another assembly keeps the old literal after a value edit here until that assembly is rebuilt.
/// </summary>
public class LanguageVar 
{
    #region Titles
    /// <summary>
    /// Title constants name the heading text of a pop-up or screen; changing a value changes what
    /// any code comparing or indexing by this string receives, while renaming only the identifier
    /// leaves the text untouched.
    /// </summary>
    public const string Title_Info = "Title_Info";  
    public const string Title_Bullet_NotEnough = "Title_Bullet_NotEnough";
    public const string Title_FreeBonus = "Title_FreeBonus";
    public const string Title_Setting = "Title_Setting";
    public const string Title_SecuredAccount = "Title_SecuredAccount";
    public const string Title_RecoveryMethod = "Title_RecoveryMethod";
    /// <summary>
    /// The value has an extra UI segment that the identifier lacks, Title_UISecuredEmail_Add
    /// against Title_SecuredEmail_Add, so a text search for the identifier's spelling will not find
    /// entries stored under this value; the Recovery constant below follows the same pattern.
    /// </summary>
    public const string Title_SecuredEmail_Add = "Title_UISecuredEmail_Add";
    public const string Title_SecuredEmail_Recovery = "Title_UISecuredEmail_Recovery";
    /// <summary>
    /// Unlike the two email titles just above, both phone titles keep value and identifier
    /// identical.
    /// </summary>
    public const string Title_SecuredPhone_Add = "Title_SecuredPhone_Add";
    public const string Title_SecuredPhone_Recovery = "Title_SecuredPhone_Recovery";
    public const string Title_Hint = "Title_Hint";      //提示
    public const string Title_Network_Error = "Title_Network_Error";
    public const string Title_Pause = "Title_Pause";    //提示：暂停
    /// <summary>
    /// The request title and the refusal title below are separate strings, so each dialog heading
    /// can be worded on its own; by name they pair with Info_Rematch_Ask_To_Rematch and
    /// Info_Rematch_Enemy_Reject_Rematch further down.
    /// </summary>
    public const string Title_Rematch = "Title_Rematch"; //请求再来一局
    public const string Title_Rematch_Reject = "Title_Rematch_Reject"; //拒绝再来一局
    public const string Title_Get_Reward = "Title_Get_Reward";   //伤口领取获得物品
    public const string Title_Player_Infomation = "Title_Player_Infomation";
    public const string Title_Player_ChallageCup = "Title_Player_ChallageCup";
    public const string Title_Player_MatchScore = "Title_Player_MatchScore";
    public const string Title_SecuredSuccess = "Title_SecuredSuccess";
    public const string Title_RankAward = "Title_RankAward";
    public const string Title_Reconnect = "Title_Reconnect";

    /// <summary>
    /// The mode titles are independent of the tab captions BT_Tab_ModeRound and BT_Tab_ModeTiming
    /// and of the rule texts Info_Mode_Classic_Mode_Rules and Info_Mode_Timing_Mode_Rules, so
    /// editing one of these values leaves the others unchanged.
    /// </summary>
    public const string Title_Mode_Classic = "Title_Mode_Classic";
    public const string Title_Mode_Timing = "Title_Mode_Timing";

    /// <summary>
    /// These two titles pair by name with Info_Currency_NotEnough_Gold and
    /// Info_Currency_NotEnough_Diamond, and with the _GoStore variants near the end of the file;
    /// each is its own string.
    /// </summary>
    public const string Title_NotEnough_Gold = "Title_NotEnough_Gold";   //金币不足
    public const string Title_NotEnough_Diamond = "Title_NotEnough_Diamond";  //钻石不足
    public const string Title_BulletBase_Purchase = "Title_BulletBase_Purchase"; //子弹基础购买窗口
    public const string Title_BulletBase_Info = "Title_BulletBase_Info"; //子弹信息
    public const string Title_BulletCom_Store = "Title_BulletCom_Store"; //商店 子弹组
    public const string Title_BulletCom_Arsenal = "Title_BulletCom_Arsenal"; //基地 子弹组

    public const string Title_Mail_Window = "Title_Mail_Window"; //邮件标题
    public const string Title_Mission = "Title_Mission";  //任务
    public const string Title_Performance_Information = "Title_Performance_Information";//性能信息
    public const string Title_Rank = "Title_Rank";//排行
    public const string Title_Recover = "Title_Recover"; //暂停时的 继续游戏
    /// <summary>
    /// The value is spelled Titel_InBox while the identifier reads Title_InBox, so searches for
    /// stored text must use the value's spelling.
    /// </summary>
    public const string Title_InBox = "Titel_InBox";   //进入箱子界面倒计时

    /// <summary>
    /// The value ends in _Daily_Shop while the identifier ends in _Daily; the other store titles
    /// below keep value and name identical.
    /// </summary>
    public const string Title_Store_Daily = "Title_Store_Daily_Shop"; //商店-每日商店
    public const string Title_Store_Box = "Title_Store_Box";  //商店-宝箱商店
    public const string Title_Store_Bullet = "Title_Store_Bullet";  //商店-子弹商店
    public const string Title_Store_Diamond = "Title_Store_Diamond";  //商店-钻石商店
    public const string Title_Store_Gold = "Title_Store_Gold";  //商店-金币商店

    public const string Title_WeaponPopover1_Info = "Title_WeaponPopover1_Info";  //武器信息
    public const string Title_WeaponPopover1_Upgrade = "Title_WeaponPopover1_Upgrade";  //武器升级
    public const string Title_WeaponPopover1_Purchase = "Title_WeaponPopover1_Purchase";

    /// <summary>
    /// All three Popover2 constants hold exactly the same strings as the Popover1 constants above,
    /// so the two sets always resolve to the same text, and changing one set's text means editing
    /// these values too.
    /// </summary>
    public const string Title_WeaponPopover2_Info = "Title_WeaponPopover1_Info";  //武器信息
    public const string Title_WeaponPopover2_Upgrade = "Title_WeaponPopover1_Upgrade";  //武器升级
    public const string Title_WeaponPopover2_Purchase = "Title_WeaponPopover1_Purchase";

    public const string Title_Rate = "Title_Rate"; //评价
    public const string Title_Rate_Five_Star= "Title_Rate_Five_Star"; //评价五星

    /// <summary>
    /// Title_Purchase_Success is a heading only; the store body texts sit in the Info_Store_ group
    /// near the end of the file.
    /// </summary>
    public const string Title_Purchase_Success = "Title_Purchase_Success";

    /// <summary>
    /// The heading pairs by name with Info_Version_Update_No_Force and Info_Version_Update_Force,
    /// which are separate entries.
    /// </summary>
    public const string Title_Version_Update = "Title_Version_Update";

    public const string Title_Rank_League = "Title_Rank_League";
    public const string Title_Social = "Title_Social";

    #endregion

    #region Button Text

    //弹出框通用按钮
    public const string BT_Confirm = "BT_Confirm";              //按钮：确认
    /// <summary>
    /// Button captions use the BT_ prefix in both identifier and value, with BT_Open and BT_Collect
    /// below as the exceptions.
    /// </summary>
    public const string BT_NoThanks = "BT_NoThanks";            //按钮： No,Thanks
    public const string BT_WatchVideo = "BT_WatchVideo";        //按钮： Watch Video
    public const string BT_Claim = "BT_Claim";                  //按钮： CLAIM
    public const string BT_Double = "BT_Double";                //按钮： Double

    //FreebonusUI的Tab按钮
    public const string BT_Tab_FreeGift = "BT_Tab_FreeGift";    //按钮： Free Gift 
    public const string BT_Tab_DailyBonus = "BT_Tab_DailyBonus";//按钮： Daily Bonus

    /// <summary>
    /// OFF and ON are upper case in both identifier and value, unlike the mixed-case names around
    /// them, so a case-sensitive comparison must match that case.
    /// </summary>
    public const string BT_OFF = "BT_OFF";
    public const string BT_ON = "BT_ON";

    /// <summary>
    /// The linking and recovery captions below run in parallel per sign-in route (FB, email,
    /// phone), with one extra entry for recovering a guest account.
    /// </summary>
    public const string BT_Link_Your_Account = "BT_Link_Your_Account";  //Setting:绑定账号
    public const string BT_Recover_Existing_Account = "BT_Recover_Existing_Account";  //Setting:算改现有号
    public const string BT_Add_Your_Facebook = "BT_Add_Your_Facebook";  //FB: Bind
    public const string BT_Add_Your_Email = "BT_Add_Your_Email";  //Email: Bind
    public const string BT_Add_Your_Phone = "BT_Add_Your_Phone";  //手机： Bind
    public const string BT_Recovery_With_Facebook = "BT_Recovery_With_Facebook";  //Fb： 恢复
    public const string BT_Recovery_With_Email = "BT_Recovery_With_Email";  //Email： 恢复
    public const string BT_Recovery_With_Phone = "BT_Recovery_With_Phone";  //手机： 恢复
    public const string BT_Recovery_Guest_Account = "BT_Recovery_Guest_Account";  //游客登陆 : 恢复
    /// <summary>
    /// The SMS and email send captions are separate strings, and BT_Send_Again is a single caption
    /// shared by both routes.
    /// </summary>
    public const string BT_Send_SMS = "BT_Send_SMS";  //发送短信验证码
    public const string BT_Send_Email = "BT_Send_Email";  //发送邮件验证码
    public const string BT_Secure_Your_Account = "BT_Secure_Your_Account";  //提交验证
    public const string BT_Send_Again = "BT_Send_Again";  //验证码再次发送

    /// <summary>
    /// BT_OK, BT_Yes and BT_Confirm are three distinct strings even though the existing comments
    /// describe two of them the same way, so changing one caption leaves the others as they are.
    /// </summary>
    public const string BT_OK = "BT_OK";
    public const string BT_Yes = "BT_Yes";  //按钮：确认 
    public const string BT_No = "BT_No";   //按钮 取消

    public const string BT_Start = "BT_Start";  //开始
    public const string BT_Tab_Prize = "BT_Tab_Prize";  //Tab：奖品
    public const string BT_Tab_Rules = "BT_Tab_Rules";  //Tab：规则
    public const string BT_Continue = "BT_Continue"; //继续
    public const string BT_Resume = "BT_Resume";   //Tab： 继续
    public const string BT_Setting = "BT_Setting";  //按钮：设置
    public const string BT_Quit = "BT_Quit";  //按钮：退出
    /// <summary>
    /// BT_Leave_Game and BT_Leave carry the same existing comment but are separate strings, so each
    /// can hold its own wording.
    /// </summary>
    public const string BT_Leave_Game = "BT_Leave_Game";   //离开游戏
    public const string BT_Leave = "BT_Leave";   //离开游戏
    public const string BT_Rematch = "BT_Rematch";  //Button: 再来一局
    public const string BT_New_Match = "BT_New_Match";  //Button: 开始新比赛

    public const string BT_Tab_Guns = "BT_Tab_Guns";   //Tab：枪械
    public const string BT_Tab_Accessories = "BT_Tab_Accessories";     //Tab：配件
    public const string BT_Select = "BT_Select";        //按钮： Select
    public const string BT_Selected = "BT_Selected";    //按钮：Selected
    public const string BT_Upgrade = "BT_Upgrade";       //按钮： Upgrade
    public const string BT_Upgrade_Max = "BT_Upgrade_Max";   //按钮：MAX
    public const string BT_Buy = "BT_Buy";        //按钮： Buy
    /// <summary>
    /// BT_Bought has no comment of its own; by name it is the post-purchase counterpart of BT_Buy,
    /// in the same way that BT_Selected pairs with BT_Select.
    /// </summary>
    public const string BT_Bought = "BT_Bought";
    public const string BT_Purchase = "BT_Purchase";        //按钮： Purchase
    public const string BT_Unlock = "BT_Unlock";        // 按钮：Unlock
    public const string BT_AdFree = "BT_AdFree";        // 按钮：AdFree
    /// <summary>
    /// The value uses the prefix Btn_ rather than BT_, so searching stored text for BT_Open will
    /// not find it.
    /// </summary>
    public const string BT_Open = "Btn_Open";        //button; open
    public const string BT_Start_Shoot = "BT_Start_Shoot";    //按钮：进入解锁 开始射击

    /// <summary>
    /// The value starts with Bt_ in mixed case, while BT_Collected on the next line keeps BT_ in
    /// upper case; the two differ in more than the trailing ed.
    /// </summary>
    public const string BT_Collect = "Bt_Collect";  //收集按钮
    public const string BT_Collected = "BT_Collected";  //收集按钮

    public const string BT_Delete = "BT_Delete";  //通用删除

    public const string BT_Offline = "BT_Offline"; //离线走线模式

    /// <summary>
    /// The four bottom navigation captions are plain BT_ names, unrelated to the Title_ and Topic_
    /// strings used for the same areas elsewhere in the file.
    /// </summary>
    public const string BT_Arsenal = "BT_Arsenal";   //底部导航栏-基地
    public const string BT_Home = "BT_Home";       //底部导航栏-主页
    public const string BT_Store = "BT_Store";     //底部导航栏-商店
    public const string BT_Social = "BT_Social";     //底部导航栏-社交

    public const string BT_Tab_ModeRound = "BT_Tab_ModeRound";   //Tab：单局射击赛
    public const string BT_Tab_ModeTiming = "BT_Tab_ModeTiming";   //Tab：计时射击赛
    public const string BT_Entry_Fee = "BT_Entry_Fee";     //按钮：上场费按钮
    public const string BT_Free_Enter = "BT_Free_Enter";   //按钮： 走线进入

    public const string BT_Cancel = "BT_Cancel";          //取消
    /// <summary>
    /// BT_Claimed is separate from BT_Claim near the top of this region; the existing comment's
    /// wording does not change the string, which is the identifier's own text.
    /// </summary>
    public const string BT_Claimed = "BT_Claimed";         //颁发
    public const string BT_Next_Stage = "BT_Next_Stage";       //下一阶段按钮
    public const string BT_Try_Again = "BT_Try_Again";           //重试
    public const string BT_Not_Really = "BT_Not_Really";           //不是真的
    public const string BT_Yeah = "BT_Yeah";           //Yeah
    public const string BT_Info = "BT_Info";           //信息
    public const string BT_Achievement = "BT_Achievement";           //成就
    public const string BT_Later = "BT_Later";           //以后
    public const string BT_Update = "BT_Update";           //更新
    public const string BT_Get_From_Chest = "BT_Get_From_Chest";  //从箱子获得
    /// <summary>
    /// Both identifier and value spell Leauge, whereas Title_Rank_League and Info_Rank_League_Rules
    /// spell League, so a search for either spelling alone finds only some of these entries.
    /// </summary>
    public const string BT_Tab_Leauge = "BT_Tab_Leauge";  //Tab: 联盟
    public const string BT_Play_In_Offline = "BT_Play_In_Offline";  //离线游戏
    public const string BT_Retry = "BT_Retry";  //按钮重试
    public const string BT_Reconnect = "BT_Reconnect";  //按钮重新连接
    public const string BT_Connect = "BT_Connect";  //按钮连接
    public const string BT_Agree = "BT_Agree";  //同意
    public const string BT_Reject = "BT_Reject";  //拒绝
    public const string BT_Check = "BT_Check";  //检查奖励


    #endregion

    #region Normal Text
    /// <summary>
    /// Topic constants label fields and headings inside screens rather than whole windows; as
    /// elsewhere, value and identifier match unless a comment notes otherwise.
    /// </summary>
    public const string Topic_Music = "Topic_Music";   //标题：音乐
    public const string Topic_Sounds = "Topic_Sounds"; //标题：声音
    /// <summary>
    /// Notifiction is spelled the same way in both identifier and value, so the two stay consistent
    /// with each other.
    /// </summary>
    public const string Topic_Notifiction = "Topic_Notifiction";//标题：通知
    public const string Topic_UnlinkedAccount = "Topic_UnlinkedAccount"; //标题：绑定账号-未绑定状态
    public const string Topic_LinkedAccount = "Topic_LinkedAccount";   //标题：绑定账号-已绑定状态
    public const string Topic_CountryOrRegionCode = "Topic_CountryOrRegionCode"; //标题：手机 输入国家码
    public const string Topic_MobileNumber = "Topic_MobileNumber"; //标题：手机 输入电话
    public const string Topic_EmailAddress = "Topic_EmailAddress"; //标题：Email 输入
    public const string Topic_EmailSendTo = "Topic_EmailSendTo"; //标题：Email 发送至
    public const string Topic_PhoneSendTo = "Topic_PhoneSendTo";
    /// <summary>
    /// Topic_EnterVertCode keeps value and identifier identical; the matching button captions are
    /// BT_Send_SMS, BT_Send_Email and BT_Send_Again.
    /// </summary>
    public const string Topic_EnterVertCode = "Topic_EnterVertCode"; //标题：验证码

    public const string Topic_Rewards = "Topic_Rewards";       //标题：Rewards
    public const string Topic_LastScore = "Topic_LastScore";       //标题：Last Score
    public const string Topic_BestScore = "Topic_BestScore";
    public const string Topic_Cash = "Topic_Cash";         //标题：Cash
    public const string Topic_Coin = "Topic_Coin";         //标题：Coin

    public const string Topic_Mode_Match_Info = "Topic_Mode_Match_Info"; 

    public const string Topic_Free_Cash = "Topic_Free_Cash";    //标题：Free Cash
    public const string Topic_Free_Coin = "Topic_Free_Coin";    //标题：Free Coin

    /// <summary>
    /// The weapon part labels cover the gun, its bullet and the accessory slots, with one label per
    /// part.
    /// </summary>
    public const string Topic_Weapon_Gun = "Topic_Weapon_Gun";               //武器名：枪械
    public const string Topic_Weapon_Bullet = "Topic_Weapon_Bullet";         //武器名：枪械-子弹
    public const string Topic_Weapon_Sight = "Topic_Weapon_Sight";           //武器名：配件-瞄准镜
    public const string Topic_Weapon_SupportPlate = "Topic_Weapon_SupportPlate";//武器名：配件-支撑板
    public const string Topic_Weapon_Handle = "Topic_Weapon_Handle";         //武器名：配件-枪把
    public const string Topic_Weapon_Muzzle = "Topic_Weapon_Muzzle";         //武器名：配件-枪口

    public const string Topic_Card = "Topic_Card";  //标题：卡牌
    /// <summary>
    /// Quality labels run Null, Normal, Rare, Epic, each its own string; the card heading itself is
    /// Topic_Card just above.
    /// </summary>
    public const string Topic_CardQuality_Null = "Topic_CardQuality_Null";    //标题：无
    public const string Topic_CardQuality_Normal = "Topic_CardQuality_Normal"; //标题：普通
    public const string Topic_CardQuality_Rare = "Topic_CardQuality_Rare";   //标题：稀有
    public const string Topic_CardQuality_Epic = "Topic_CardQuality_Epic";   //标题：史诗

    public const string Topic_Contains = "Topic_Contains";    //标题：包含

    /// <summary>
    /// The two crate labels differ only in their middle word and pair with the refresh labels
    /// Topic_Winner_Refrash_In and Topic_Free_Open_After below.
    /// </summary>
    public const string Topic_Winner_Crate = "Topic_Winner_Crate";    //标题：胜利者箱子
    public const string Topic_Free_Crate = "Topic_Free_Crate";      //标题：免费箱子


    public const string Topic_Tap_To_Start = "Topic_Tap_To_Start";  //标题：点击开始
    public const string Topic_Tap_To_Unlock = "Topic_Tap_To_Unlock"; //标题：点击解锁
    public const string Topic_Tap_To_Continue = "Topic_Tap_To_Continue"; //标题：点击继续
    /// <summary>
    /// Refrash is spelled the same way in both identifier and value.
    /// </summary>
    public const string Topic_Winner_Refrash_In = "Topic_Winner_Refrash_In";  //标题：胜利者箱子自动刷新
    public const string Topic_Free_Open_After = "Topic_Free_Open_After";   //标题：免费开箱自动刷新
    public const string Topic_Free_Open_Crate = "Topic_Free_Open_Crate";     //标题：免费开箱子
    public const string Topic_Day = "Topic_Day";     //标题：“连续登录奖励”中的 day  (Day 1,Day 2...)

    public const string Topic_Tour = "Topic_Tour";      //标题：杯赛比赛 例如：Tour 1.1
    public const string Topic_You_Get = "Topic_You_Get";    //标题：“You Get” 例如：在杯赛获得UI弹出框中使用
    public const string Topic_Rank_No = "Topic_Rank_No";     //标题：排行中的No
    public const string Topic_Rank_Player = "Topic_Rank_Player";   //标题：排行中的Player
    public const string Topic_Rank_Cup = "Topic_Rank_Cup";   //标题：排行中的Cup

    public const string Topic_Free = "Topic_Free";   //标题：武器Free
    public const string Topic_New = "Topic_New";
    //matchScorInfo
    public const string Topic_Wins = "Topic_Wins";
    /// <summary>
    /// These match-score labels follow the Topic_Wins entry under the matchScorInfo comment and
    /// keep value and identifier identical.
    /// </summary>
    public const string Topic_Magazine = "Topic_Magazine";
    public const string Topic_Round = "Topic_Round";
    public const string Topic_Score = "Topic_Score";
    public const string Topic_Dis = "Topic_Dis";
    public const string Topic_Wind = "Topic_Wind";

    public const string Topic_NoRanking = "Topic_NoRanking";//排行榜-无排名

    public const string Topic_Vibrator = "Topic_Vibrator"; //标题：振动
    #endregion

    #region WeaponProperties

    /// <summary>
    /// Each weapon property has a name entry here and a description entry below, formed by
    /// appending Des to the same identifier and value, for example WeaponProperties_Range and
    /// WeaponProperties_RangeDes.
    /// </summary>
    public const string WeaponProperties_Range = "WeaponProperties_Range";           //武器属性：射程
    public const string WeaponProperties_Accuracy = "WeaponProperties_Accuracy";     //武器属性：准度
    public const string WeaponProperties_Speed = "WeaponProperties_Speed";           //武器属性：速度
    public const string WeaponProperties_ZoomIn = "WeaponProperties_ZoomIn";         //武器属性：镜头拉近
    public const string WeaponProperties_Stamina = "WeaponProperties_Stamina";       //武器属性：耐力
    public const string WeaponProperties_Stability = "WeaponProperties_Stability";   //武器属性：稳定性

    /// <summary>
    /// Description strings mirror the property names above one for one, so adding a property means
    /// adding both a name entry and a Des entry.
    /// </summary>
    public const string WeaponProperties_RangeDes = "WeaponProperties_RangeDes";           //武器属性描述：射程
    public const string WeaponProperties_AccuracyDes = "WeaponProperties_AccuracyDes";     //武器属性描述：准度
    public const string WeaponProperties_SpeedDes = "WeaponProperties_SpeedDes";           //武器属性描述：速度
    public const string WeaponProperties_ZoomInDes = "WeaponProperties_ZoomInDes";         //武器属性描述：镜头拉近
    public const string WeaponProperties_StaminaDes = "WeaponProperties_StaminaDes";       //武器属性描述：耐力
    public const string WeaponProperties_StabilityDes = "WeaponProperties_StabilityDes";   //武器属性描述：稳定性

    #endregion

    #region Information
    /// <summary>
    /// Info constants hold body text for dialogs and hints, as opposed to the Title_ headings and
    /// BT_ captions they appear with.
    /// </summary>
    public const string Info_Bullet_NotEnough = "Info_Bullet_NotEnough";  //信息：对战开始前检测子弹是否足够，如果不足会弹出提示框
    public const string Info_Tap_To_Continue = "Info_Tap_To_Continue";  //信息：重连窗口点击特性信息

    /// <summary>
    /// The account-securing explanation, the recovery explanation and the Or separator are
    /// independent strings shown in the same flow.
    /// </summary>
    public const string Info_Add_Account_To_Secured = "Info_Add_Account_To_Secured";  //信息：安全卡说明信息
    public const string Info_Recovery_Account = "Info_Recovery_Account";  //信息：安全恢复说明信息
    public const string Info_Or = "Info_Or";  //信息：OR

    public const string Info_SecuredPhone_Add_Enter_Your_MobilePhone = "Info_SecuredPhone_Add_Enter_Your_MobilePhone";  //信息：安全恢复手机输入你的手机
    public const string Info_SecuredPhone_Recovery_Enter_Your_MobilePhone = "Info_SecuredPhone_Recovery_Enter_Your_MobilePhone";  //信息：安全恢复手机输入你的手机

    public const string Info_SecuredEmail_Add_Enter_Your_Email = "Info_SecuredEmail_Add_Enter_Your_Email";
    public const string Info_SecuredEmail_Recovery_Enter_Your_Email = "Info_SecuredEmail_Recovery_Enter_Your_Email";

    public const string Info_Secured_NeverMarketing_Add_NeverSell = "Info_Secured_NeverMarketing_Add_NeverSell";


    /// <summary>
    /// Identifiers in this group are built from segments: route (FB), current bind state (Unbind or
    /// Bind), Unload or Load, the action (ToBind or ToRecovey) and the outcome (Unbind, Bind or
    /// BindOther). Recovey is spelled this way in both identifier and value, and this first block
    /// has no ToRecovey_Bind entry.
    /// </summary>
    public const string Info_FB_Unbind_Unload_ToBind_Unbind = "Info_FB_Unbind_Unload_ToBind_Unbind"; //FB：未绑定状态 未载入Fb 点击绑定未绑定状态
    public const string Info_FB_Unbind_Unload_ToBind_Bind = "Info_FB_Unbind_Unload_ToBind_Bind"; //FB：未绑定状态 未载入Fb 点击绑定已绑定状态
    public const string Info_FB_Unbind_Unload_ToRecovey_Unbind = "Info_FB_Unbind_Unload_ToRecovey_Unbind"; //FB：未绑定状态 未载入Fb 点击恢复未绑定状态
    public const string Info_FB_Unbind_Unload_ToRecovey_BindOther = "Info_FB_Unbind_Unload_ToRecovey_BindOther"; //FB：未绑定状态 未载入Fb 点击恢复已绑定状态

    public const string Info_FB_Bind_Unload_ToRecovey_Unbind = "Info_FB_Bind_Unload_ToRecovey_Unbind"; //FB：绑定状态 未载入Fb 点击恢复未绑定状态
    /// <summary>
    /// The Bind and BindOther entries here carry the same existing comment but are distinct
    /// strings, so each outcome can show different text.
    /// </summary>
    public const string Info_FB_Bind_Unload_ToRecovey_Bind = "Info_FB_Bind_Unload_ToRecovey_Bind"; //FB：绑定状态 未载入Fb 点击恢复已绑定状态
    public const string Info_FB_Bind_Unload_ToRecovey_BindOther = "Info_FB_Bind_Unload_ToRecovey_BindOther"; //FB：绑定状态 未载入Fb 点击恢复已绑定状态

    public const string Info_FB_Bind_Load_ToRecovey_Unbind = "Info_FB_Bind_Load_ToRecovey_Unbind"; //FB：绑定状态 载入Fb 点击恢复未绑定状态
    public const string Info_FB_Bind_Load_ToRecovey_Bind = "Info_FB_Bind_Load_ToRecovey_Bind"; //FB：绑定状态 载入Fb 点击恢复已绑定状态
    public const string Info_FB_Bind_Load_ToRecovey_BindOther = "Info_FB_Bind_Load_ToRecovey_BindOther"; //FB：绑定状态 载入Fb 点击恢复已绑定状态


    /// <summary>
    /// The email group follows the same segment scheme as the FB group above, with entry for entry
    /// the same combinations.
    /// </summary>
    public const string Info_Email_Unbind_Unload_ToBind_Unbind = "Info_Email_Unbind_Unload_ToBind_Unbind"; //Email：未绑定状态 未载入Email 点击绑定未绑定状态
    public const string Info_Email_Unbind_Unload_ToBind_Bind = "Info_Email_Unbind_Unload_ToBind_Bind"; //Email：未绑定状态 未载入Email 点击绑定已绑定状态
    public const string Info_Email_Unbind_Unload_ToRecovey_Unbind = "Info_Email_Unbind_Unload_ToRecovey_Unbind"; //Email：未绑定状态 未载入Email 点击恢复未绑定状态
    public const string Info_Email_Unbind_Unload_ToRecovey_BindOther = "Info_Email_Unbind_Unload_ToRecovey_BindOther"; //Email：未绑定状态 未载入Email 点击恢复已绑定状态

    public const string Info_Email_Bind_Unload_ToRecovey_Unbind = "Info_Email_Bind_Unload_ToRecovey_Unbind"; //Email：绑定状态 未载入Email 点击恢复未绑定状态
    public const string Info_Email_Bind_Unload_ToRecovey_Bind = "Info_Email_Bind_Unload_ToRecovey_Bind"; //Email：绑定状态 未载入Email 点击恢复已绑定状态
    public const string Info_Email_Bind_Unload_ToRecovey_BindOther = "Info_Email_Bind_Unload_ToRecovey_BindOther"; //Email：绑定状态 未载入Email 点击恢复已绑定状态

    public const string Info_Email_Bind_Load_ToRecovey_Unbind = "Info_Email_Bind_Load_ToRecovey_Unbind"; //Email：绑定状态 载入Email 点击恢复未绑定状态
    public const string Info_Email_Bind_Load_ToRecovey_Bind = "Info_Email_Bind_Load_ToRecovey_Bind"; //Email：绑定状态 载入Email 点击恢复已绑定状态
    public const string Info_Email_Bind_Load_ToRecovey_BindOther = "Info_Email_Bind_Load_ToRecovey_BindOther"; //Email：绑定状态 载入Email 点击恢复已绑定状态

    /// <summary>
    /// These error strings split account format, code format, a general account error and a
    /// send-code error into separate entries.
    /// </summary>
    public const string Info_Email_Account_Error = "Info_Email_Account_Error"; //Email：账户错误
    public const string Info_Email_Input_Format_Account_Error = "Info_Email_Input_Format_Account_Error"; //Email：账户格式错误
    public const string Info_Email_Input_Format_Code_Error = "Info_Email_Input_Format_Code_Error"; //Email：验证码格式错误
    /// <summary>
    /// The value ends in Code_Rrror while the identifier ends in Code_Error, so stored text must
    /// use the value's spelling.
    /// </summary>
    public const string Info_Email_Code_Error = "Info_Email_Code_Rrror"; //Email：发送验证码错误


    /// <summary>
    /// The phone group repeats the FB and email segment scheme; value and identifier match
    /// throughout it.
    /// </summary>
    public const string Info_Phone_Unbind_Unload_ToBind_Unbind = "Info_Phone_Unbind_Unload_ToBind_Unbind"; //Phone：未绑定状态 未载入Phone 点击绑定未绑定状态
    public const string Info_Phone_Unbind_Unload_ToBind_Bind = "Info_Phone_Unbind_Unload_ToBind_Bind"; //Phone：未绑定状态 未载入Phone 点击绑定绑定状态
    public const string Info_Phone_Unbind_Unload_ToRecovey_Unbind = "Info_Phone_Unbind_Unload_ToRecovey_Unbind"; //Phone：未绑定状态 未载入Phone 点击恢复未绑定状态
    public const string Info_Phone_Unbind_Unload_ToRecovey_BindOther = "Info_Phone_Unbind_Unload_ToRecovey_BindOther"; //Phone：未绑定状态 未载入Phone 点击恢复已绑定状态

    public const string Info_Phone_Bind_Unload_ToRecovey_Unbind = "Info_Phone_Bind_Unload_ToRecovey_Unbind"; //Phone：绑定状态 未载入Phone 点击恢复未绑定状态
    public const string Info_Phone_Bind_Unload_ToRecovey_Bind = "Info_Phone_Bind_Unload_ToRecovey_Bind"; //Phone：绑定状态 未载入Phone 点击恢复已绑定状态
    public const string Info_Phone_Bind_Unload_ToRecovey_BindOther = "Info_Phone_Bind_Unload_ToRecovey_BindOther"; //Phone：绑定状态 未载入Phone 点击恢复已绑定状态

    public const string Info_Phone_Bind_Load_ToRecovey_Unbind = "Info_Phone_Bind_Load_ToRecovey_Unbind"; //Phone：绑定状态 载入Phone 点击恢复未绑定状态
    public const string Info_Phone_Bind_Load_ToRecovey_Bind = "Info_Phone_Bind_Load_ToRecovey_Bind"; //Phone：绑定状态 载入Phone 点击恢复已绑定状态
    public const string Info_Phone_Bind_Load_ToRecovey_BindOther = "Info_Phone_Bind_Load_ToRecovey_BindOther"; //Phone：绑定状态 载入Phone 点击恢复已绑定状态

    public const string Info_Phone_Account_Error = "Info_Phone_Account_Error"; //Phone：账户错误
    public const string Info_Phone_Input_Format_Account_Error = "Info_Phone_Input_Format_Account_Error"; //Phone：账户格式错误
    public const string Info_Phone_Input_Format_Code_Error = "Info_Phone_Input_Format_Code_Error"; //Phone：验证码格式错误
    /// <summary>
    /// The value reads Info_Email_Code_Error even though the identifier is the phone one; it
    /// differs from the value of Info_Email_Code_Error, which ends in Rrror, so the two constants
    /// do not resolve to the same string.
    /// </summary>
    public const string Info_Phone_Code_Error = "Info_Email_Code_Error"; //Phone：发送验证码错误

    //正确发送邮件或者短信之后的提示
    public const string Info_Guest_Already = "Info_Guest_Already";  //信息：游客身份已获得

    /// <summary>
    /// The tutorial identifiers and values use three spellings of the prefix, Tutorial, Turorial
    /// and one Tutoaial, so finding every tutorial entry by text needs all of them.
    /// </summary>
    public const string Info_Tutorial_WelcomeTo = "Info_Tutorial_WelcomeTo";  //信息：新手引导组
    public const string Info_Tutorial_Learn_HowTo_Shoot = "Info_Tutorial_Learn_HowTo_Shoot";
    public const string Info_Tutorial_Press_Here_And_Hold = "Info_Tutorial_Press_Here_And_Hold";
    public const string Info_Tutorial_Release = "Info_Tutorial_Release";
    public const string Info_Tutorial_Move_To_Aim = "Info_Tutorial_Move_To_Aim";
    public const string Info_Tutorial_Wind_Affect_Shoot = "Info_Tutorial_Wind_Affect_Shoot";
    public const string Info_Tutorial_Hit_The_Target_Twice = "Info_Tutorial_Hit_The_Target_Twice";
    public const string Info_Tutorial_Complete = "Info_Tutorial_Complete";
    /// <summary>
    /// The value is spelled Info_Tutoaial_Let_Play_Match while the identifier reads Tutorial.
    /// </summary>
    public const string Info_Tutorial_Let_Play_Match = "Info_Tutoaial_Let_Play_Match";
    public const string Info_Turorial_Great_Job = "Info_Turorial_Great_Job";
    public const string Info_Turorial_Now_Tay_Your_Luck_In_1VS1_Match = "Info_Turorial_Now_Tay_Your_Luck_In_1VS1_Match";
    public const string Info_Turorial_Classic_Mode_Rules = "Info_Turorial_Classic_Mode_Rules";
    public const string Info_Turorial_Player_Win_Game = "Info_Turorial_Player_Win_Game";
    public const string Info_Turorial_BackMainMenu = "Info_Turorial_BackMainMenu";
    public const string Info_Turorial_Go_CrateVs = "Info_Turorial_Go_CrateVs";
    public const string Info_Turorial_Crate_Unlock = "Info_Turorial_Crate_Unlock";
    public const string Info_Turorial_Crate_ImmOpen = "Info_Turorial_Crate_ImmOpen";
    public const string Info_Turorial_Crate_Open = "Info_Turorial_Crate_Open";
    public const string Info_Turorial_Go_Store = "Info_Turorial_Go_Store";
    public const string Info_Turorial_Go_SpecialOffer = "Info_Turorial_Go_SpecialOffer";
    public const string Info_Turorial_SpecialOffer_Purchase = "Info_Turorial_SpecialOffer_Purchase";
    public const string Info_Turorial_SpecialOffer_Confirm = "Info_Turorial_SpecialOffer_Confirm";
    public const string Info_Turorial_Go_Arsenal = "Info_Turorial_Go_Arsenal";
    public const string Info_Turorial_Go_EquippedTab = "Info_Turorial_Go_EquippedTab";
    public const string Info_Turorial_Go_Selected_Card = "Info_Turorial_Go_Selected_Card";
    public const string Info_Turorial_Go_Weapon_Window = "Info_Turorial_Go_Weapon_Window";
    public const string Info_Turorial_Go_Weapon_Equip = "Info_Turorial_Go_Weapon_Equip";
    public const string Info_Turorial_Go_Weapon_Upgrade = "Info_Turorial_Go_Weapon_Upgrade";

    /// <summary>
    /// The two offline messages are separate from the BT_Offline and BT_Play_In_Offline captions
    /// defined in the button region.
    /// </summary>
    public const string Info_Offline_Unable_Connect = "Info_Offline_Unable_Connect";  //信息：开启离线游戏
    public const string Info_Offline_Connect_Network_To_Play_Online_Game = "Info_Offline_Connect_Network_To_Play_Online_Game"; //信息：连接网络玩在线游戏


    /// <summary>
    /// Free-gift texts and the daily bonus text below map by name to the BT_Tab_FreeGift and
    /// BT_Tab_DailyBonus tabs.
    /// </summary>
    public const string Info_FreeGift_FreeCoins = "Info_FreeGift_FreeCoins"; //信息：免费Coins
    public const string Info_FreeGift_FreeGems = "Info_FreeGift_FreeGems";  //信息：免费Gems
    public const string Info_FreeGift_Watch_Video_To_Get_Reward = "Info_FreeGift_Watch_Video_To_Get_Reward"; //信息：观看视频换取奖励

    public const string Info_DailyBonus_Claim_Rewards = "Info_DailyBonus_Claim_Rewards";  //信息：领取连续登陆奖励信息

    /// <summary>
    /// The profile name messages split each name check into its own text: success, prompt, banned
    /// words, too long, same as current, empty and bad characters.
    /// </summary>
    public const string Info_Profile_Name_Alter_Success = "Info_Profile_Name_Alter_Success"; //信息：名称修改成功
    public const string Info_Profile_Name_Input_New_Name = "Info_Profile_Name_Input_New_Name"; //信息： 输入新名字
    /// <summary>
    /// The value says Have_Swear_Word while the identifier says Contain_Swear_Word.
    /// </summary>
    public const string Info_Profile_Name_Contain_Swear_Word = "Info_Profile_Name_Have_Swear_Word"; //信息：名称 含有敏感字符
    public const string Info_Profile_Name_Too_Long = "Info_Profile_Name_Too_Long"; //信息：名称 太长
    public const string Info_Profile_Name_Repeat = "Info_Profile_Name_Repeat"; //信息：名称 与现有名称相同
    public const string Info_Profile_Name_Null = "Info_Profile_Name_Null";  //信息：名称 空
    public const string Info_Profile_Name_NonFormat = "Info_Profile_Name_NonFormat"; //信息： 名称不能含有特殊字符等

    public const string Info_Pause_Ask_Sure_Leave_Game = "Info_Pause_Ask_Sure_Leave_Game";  //信息：弹出确认离线游戏提示

    public const string Info_Rematch_Ask_To_Rematch = "Info_Rematch_Ask_To_Rematch";        //信息：请求再来一局
    public const string Info_Rematch_Enemy_Reject_Rematch = "Info_Rematch_Enemy_Reject_Rematch";    //信息：对方拒绝再来一局

    /// <summary>
    /// Round and timing rule texts here are separate from the Info_Mode_ rule texts further down,
    /// so each pair is edited on its own.
    /// </summary>
    public const string Info_PlayGame_ShootOff_Round_Rule = "Info_PlayGame_ShootOff_Round_Rule";  //信息：显示出单局射击赛的游戏规则
    public const string Info_PlayGame_ShootOff_Timing_Rule = "Info_PlayGame_ShootOff_Timing_Rule";
    public const string Info_PlayGame_Your_Oppo_Has_Surrendered = "Info_PlayGame_Your_Oppo_Has_Surrendered"; //信息：对方放弃游戏。
    public const string Info_PlayGame_Range_Exceed_Hint = "Info_PlayGame_Range_Exceed_Hint";

    /// <summary>
    /// The bullet texts use a Bullet_ prefix with no Info_ prefix even though they sit in the
    /// Information region; the numbered suffixes start at 01.
    /// </summary>
    public const string Bullet_QualityDes01 = "Bullet_QualityDes01";///<子弹品质描述01
    public const string Bullet_QualityDes02 = "Bullet_QualityDes02";///<子弹品质描述02
    public const string Bullet_QualityDes03 = "Bullet_QualityDes03";///<子弹品质描述03

    public const string Bullet_Access01 = "Bullet_Access01";///<子弹获得途径描述01
    public const string Bullet_Access02 = "Bullet_Access02";///<子弹获得途径描述02
    public const string Bullet_Access03 = "Bullet_Access03";///<子弹获得途径描述03
    public const string Bullet_Access04 = "Bullet_Access04";///<子弹获得途径描述04
    public const string Bullet_Access05 = "Bullet_Access05";///<子弹获得途径描述05

    public const string Bullet_Describe = "Bullet_Describe";///<子弹描述

    /// <summary>
    /// The crate-slot and box-opening messages are distinct strings for two different refusals.
    /// </summary>
    public const string Info_Box_Crate_Slots_Full = "Info_Box_Crate_Slots_Full"; ///<武器箱卡槽已满
    public const string Info_Box_Another_Box_Opening = "Info_Box_Another_Box_Opening";  ///<还有箱子正在解锁

    public const string Info_Collect_More_To_Upgrade = "Info_Collect_More_To_Upgrade";///收集提示

    /// <summary>
    /// Match statistic labels are split by mode, Round or Timing, and by measure, entries or wins,
    /// with two further round-only measures below.
    /// </summary>
    public const string Info_Match_RoundEnterTotalTimes = "Info_Match_RoundEnterTotalTimes";
    public const string Info_Match_RoundWinTotalTimes = "Info_Match_RoundWinTotalTimes";
    public const string Info_Match_TimingEnterTotalTimes = "Info_Match_TimingEnterTotalTimes";
    public const string Info_Match_TimingWinTotalTimes = "Info_Match_TimingWinTotalTimes";

    public const string Info_Match_RoundHitCenterRate = "Info_Match_RoundHitCenterRate";
    public const string Info_Match_RoundAvgRingNumber = "Info_Match_RoundAvgRingNumber";

    /// <summary>
    /// The rank messages cover a lost rank, a reward to check, no reward yet and the season
    /// countdown, each its own string.
    /// </summary>
    public const string Info_Rank_Missing_Last_Season= "Info_Rank_Missing_Last_Season"; ///排行的提示 赛季结束前你遗失了排名
    public const string Info_Rank_Check_You_Reward = "Info_Rank_Check_You_Reward"; ///排行的提示 恭喜您  查看奖励
    public const string Info_Rank_Come_On_This_Season= "Info_Rank_Come_On_This_Season"; ///排行的提示 还未有奖励 努力
    public const string Info_Rank_Season_Will_End_In = "Info_Rank_Season_Will_End_In";///排行的提示 倒计时
    public const string Info_Rank_Check_You_Reward_Overstep_500 = "Info_Rank_Check_You_Reward_Overstep_500"; //排行的提示 恭喜你没有获得奖励直接获得500杯

    public const string Info_Rank_League_Rules = "Info_Rank_League_Rules";

    /// <summary>
    /// The retry prompt pairs by name with the BT_Retry, BT_Reconnect and BT_Connect captions.
    /// </summary>
    public const string Info_NetWork_Failed_To_Connect_Want_To_Retry= "Info_NetWork_Failed_To_Connect_Want_To_Retry";///描述：当网络链接失败的时候提醒玩家重试 

    /// <summary>
    /// The value uses Info_Loading_ while the identifier and the other loading entries below use
    /// Info_Load_.
    /// </summary>
    public const string Info_Load_UnpackLocalRs = "Info_Loading_UnpackLocalRs";   //弹弹射击正在拆分资源
    public const string Info_Load_Connect = "Info_Load_Connect";   //弹弹射击正在连接服务器
    public const string Info_Load_CheckRsAndVersion = "Info_Load_CheckRsAndVersion";   //弹弹射击正在检测新版本和新资源
    public const string Info_Load_DownLoadRs = "Info_Load_DownLoadRs";    //弹弹射击正在下载资源
    public const string Info_Load_LoadRs = "Info_Load_LoadRs";    //弹弹射击正在加载资源
    public const string Info_Load_Login = "Info_Load_Login";    //弹弹射击正在登录

    /// <summary>
    /// The value ends in an underscore, unlike the complete names around it; any text appended to
    /// it at a use site becomes part of the final string, so renaming it changes every such derived
    /// string.
    /// </summary>
    public const string Info_Load_Tip_ = "Info_Load_Tip_";    //描述：背景图下方， 在加载界面出现
    public const string Info_Mode_Classic_Mode_Rules = "Info_Mode_Classic_Mode_Rules";    //描述：经典赛模式规则
    public const string Info_Mode_Timing_Mode_Rules = "Info_Mode_Timing_Mode_Rules";    //描述：计时赛模式规则

    /// <summary>
    /// Target distance and current range are separate strings for the two values compared in the
    /// mode screen.
    /// </summary>
    public const string Info_Mode_Target_Dis = "Info_Mode_Target_Dis";    //描述：目标距离
    public const string Info_Mode_Current_Range = "Info_Mode_Current_Range";    //描述：当前射程

    public const string Info_Mode_WindEffect = "Info_Mode_WindEffect";    //描述：风向对于子弹的影响
    public const string Info_Mode_BulletAnttWine = "Info_Mode_BulletAnttWine";    //描述：子弹反坦克效果

    public const string Info_Mode_Wind_Intr = "Info_Mode_Wind_Intr"; //描述：风力描述
    public const string Info_Mode_Dis_Intr = "Info_Mode_Dis_Intr"; //距离描述

    //获取物品的提示
    public const string Info_Currency_NotEnough_Gold = "Info_Currency_NotEnough_Gold";
    /// <summary>
    /// The plain and _GoStore variants of each currency message are separate entries, so the two
    /// forms can be worded differently.
    /// </summary>
    public const string Info_Currency_NotEnough_Diamond = "Info_Currency_NotEnough_Diamond";
    //获取物品的提示
    public const string Info_Currency_NotEnough_Gold_GoStore = "Info_Currency_NotEnough_Gold_GoStore";
    public const string Info_Currency_NotEnough_Diamond_GoStore = "Info_Currency_NotEnough_Diamond_GoStore";

    /// <summary>
    /// As with Info_Load_Tip_, the value ends in an underscore rather than being a complete name on
    /// its own.
    /// </summary>
    public const string Info_Mode_Arena_ = "Info_Mode_Arena_";   //描述：箭靶的位置

    public const string Info_Recover_Ask_Continue_Game = "Info_Recover_Ask_Continue_Game";  //恢复游戏的提示

    /// <summary>
    /// The benefit and reward texts for connecting FB are two independent strings.
    /// </summary>
    public const string Info_CntFB_Benefit = "Info_CntFB_Benefit"; //链接FB的福利
    public const string Info_CntFB_Reward = "Info_CntFB_Reward"; //链接FB的奖励

    /// <summary>
    /// The three refresh-countdown texts cover the daily, box and super-sale sections.
    /// </summary>
    public const string Info_Store_Daily_Refresh_In = "Info_Store_Daily_Refresh_In";
    public const string Info_Store_Box_Refresh_In = "Info_Store_Box_Refresh_In";
    public const string Info_Store_SuperSale_Refresh_In = "Info_Store_SuperSale_Refresh_In";
    public const string Info_Store_Bullet_Purchase = "Info_Store_Bullet_Purchase";
    /// <summary>
    /// The value is spelled Info_Store_Dismond_Purchase while the identifier reads Diamond.
    /// </summary>
    public const string Info_Store_Diamond_Purchase = "Info_Store_Dismond_Purchase";
    public const string Info_Store_Gold_Purchase = "Info_Store_Gold_Purchase";

    /// <summary>
    /// The two rating prompts pair by name with Title_Rate and Title_Rate_Five_Star.
    /// </summary>
    public const string Info_Rate_Do_You_Enjoy_Our_Game = "Info_Rate_Do_You_Enjoy_Our_Game";
    public const string Info_Rate_Give_Us_Five_Stars = "Info_Rate_Give_Us_Five_Stars";

    /// <summary>
    /// The non-forced and forced update messages are separate, so each update dialog can carry its
    /// own text.
    /// </summary>
    public const string Info_Version_Update_No_Force = "Info_Version_Update_No_Force";
    public const string Info_Version_Update_Force = "Info_Version_Update_Force";

    /// <summary>
    /// The value ends in an underscore like Info_Load_Tip_ and Info_Mode_Arena_, so any suffix
    /// appended at a use site completes the string.
    /// </summary>
    public const string Info_Chat_Text_ = "Info_Chat_Text_";
    #endregion 
}
