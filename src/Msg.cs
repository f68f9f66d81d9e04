/// <summary>
/// Each reply is numbered as its request plus 1000, e.g. MSG_BUY_ITEM_REQUEST 17 and
/// MSG_BUY_ITEM_RESPONSE 1017, so keep that offset when adding a pair. Names do not always show the
/// pairing: MSG_READY_TO_PLAY 506 pairs by number with MSG_START_PLAY_STATE 1506, and
/// MSG_SET_ATTEND_SCORE 700 sits 1000 below MSG_MANUAL_CHANGE_PLAY_STATE 1700. Some members have no
/// partner here: MSG_NOTICE_RESPONSE 1039 and MSG_EXTRA_GAME_RESPONSE 1505 have no request, while
/// 12, 29, 46, 207, 208, 212, 509, 601 and 701 have no reply. Values fall in bands: 1 to 46, 100 to
/// 102 for login and account creation, 206 to 212 for match setup, 501 to 512 for in-match play,
/// 600 to 602, then 700 and 701. No two members share a value, so casting a received number to Msg
/// yields one name. A duplicate value would give one number two names, and ToString could return
/// either.
/// </summary>
public enum Msg
{
	/// <summary>
	/// 客户端请求收包
	/// </summary>
	MSG_HEART_BEAT_REQUEST = 1,


	/// <summary>
	/// 服务器返回收包
	/// </summary>
	MSG_HEART_BEAT_RESPONSE = 1001,

	/// <summary>
	/// 客户端请求检押无误，开始传输资源包
	/// </summary>
	MSG_CHECK_RS_REQUEST = 2,

	/// <summary>
	/// 服务器返回检押无误，开始传输资源包
	/// </summary>
	MSG_CHECK_RS_RESPONSE = 1002,

	/// <summary>
	/// 请求服务器当前时间
	/// </summary>
	MSG_SERVER_TIME_REQUEST = 9,

	/// <summary>
	/// 回复服务器当前时间
	/// </summary>
	MSG_SERVER_TIME_RESPONSE = 1009,

	/// <summary>
	/// 请求退出
	/// </summary>
	MSG_QUIT_GAME_REQUEST = 12,

	/// <summary>
	/// 请求检查离线
	/// </summary>
	MSG_APP_FOCUS_REQUEST = 13,

	/// <summary>
	/// 请求检查离线回复结果
	/// </summary>
	MSG_APP_FOCUS_RESPONSE = 1013,

	/// <summary>
	/// 请求玩家数据
	/// </summary>
	MSG_USER_DATA_REQUEST = 14,

	/// <summary>
	/// 回复玩家数据
	/// </summary>
	MSG_USER_DATA_RESPONSE = 1014,

	/// <summary>
	/// 请求玩家物品数据
	/// </summary>
	MSG_ASSET_DATA_REQUEST = 15,

	/// <summary>
	/// 回复玩家物品数据
	/// </summary>
	MSG_ASSET_DATA_RESPONSE = 1015,

	/// <summary>
	/// 请求第三方验证玩家信息
	/// </summary>
	MSG_GET_USER_INFO_REQUEST = 16,

	/// <summary>
	/// 回复第三方验证玩家信息结果
	/// </summary>
	MSG_GET_USER_INFO_RESPONSE = 1016,

	/// <summary>
	/// 请求购买商店物品
	/// </summary>
	MSG_BUY_ITEM_REQUEST = 17,

	/// <summary>
	/// 回复购买商店物品结果
	/// </summary>
	MSG_BUY_ITEM_RESPONSE = 1017,

	/// <summary>
	/// 请求刷新限时促销物品
	/// </summary>
	MSG_REFRESH_STORE_SPEICALOFFER_REQUEST = 18,

	/// <summary>
	/// 回复刷新限时促销物品
	/// </summary>
	MSG_REFRESH_STORE_SPEICALOFFER_RESPONSE = 1018,

	/// <summary>
	/// 请求开箱子
	/// </summary>
	MSG_OPEN_BOX_REQUEST = 19,

	/// <summary>
	/// 回复开箱子
	/// </summary>
	MSG_OPEN_BOX_RESPONSE = 1019,

	/// <summary>
	/// 请求处理时间箱子
	/// </summary>
	MSG_HANDLE_TIME_BOX_REQUEST = 20,

	/// <summary>
	/// 回复处理时间箱子
	/// </summary>
	MSG_HANDLE_TIME_BOX_RESPONSE = 1020,

	/// <summary>
	/// 装备武器
	/// </summary>
	MSG_EQUIP_WEAPON_REQUEST = 21,

	/// <summary>
	/// 装备武器结果
	/// </summary>
	MSG_EQUIP_WEAPON_RESPONSE = 1021,

	/// <summary>
	/// 升级武器
	/// </summary>
	MSG_UPGRADE_WEAPON_REQUEST = 22,

	/// <summary>
	/// 升级武器结果
	/// </summary>
	MSG_UPGRADE_WEAPON_RESPONSE = 1022,

	/// <summary>
	/// 请求累计赢取次数
	/// </summary>
	MSG_GET_ACC_WIN_REWARD_STATUS_REQUEST = 23,

	/// <summary>
	/// 回复累计赢取次数
	/// </summary>
	MSG_GET_ACC_WIN_REWARD_STATUS_RESPONSE = 1023,

	/// <summary>
	/// 请求累计赢取次数
	/// </summary>
	MSG_GET_ACC_WIN_REWARD_REQUEST = 24,

	/// <summary>
	/// 回复累计赢取次数
	/// </summary>
	MSG_GET_ACC_WIN_REWARD_RESPONSE = 1024,

	/// <summary>
	/// 请求循环时间领取
	/// </summary>
	MSG_GET_CYCLE_TIME_REWARD_STATUS_REQUEST = 25,

	/// <summary>
	/// 回复循环时间领取
	/// </summary>
	MSG_GET_CYCLE_TIME_REWARD_STATUS_RESPONSE = 1025,

	/// <summary>
	/// 请求循环时间领取
	/// </summary>
	MSG_GET_CYCLE_TIME_REWARD_REQUEST = 26,

	/// <summary>
	/// 回复循环时间领取
	/// </summary>
	MSG_GET_CYCLE_TIME_REWARD_RESPONSE = 1026,

	/// <summary>
	/// 请求排行
	/// </summary>
	MSG_GET_LEADERBOARD_REQUEST = 27,

	// 回复排行
	MSG_GET_LEADERBOARD_RESPONSE = 1027,

	/// <summary>
	/// 领取世界排行奖励
	/// </summary>
	MSG_GET_WORLD_LEADERBOARD_REWARD_REQUEST = 28,

	// 从服务端获取领取世界排行榜奖励数据的回复
	MSG_GET_WORLD_LEADERBOARD_REWARD_RESPONSE = 1028,

	/// <summary>
	/// 请求世界排行榜结果弹窗（离线赛专用）
	/// </summary>
	MSG_SHOW_WORLD_LEADERBOARD_RESULT_REQUEST = 29,

	/// <summary>
	/// 请求领取每天登陆奖励
	/// </summary>
	MSG_GET_DAILY_LOGIN_REWARD_REQUEST = 30,

	/// <summary>
	/// 回复领取每天登陆奖励
	/// </summary>
	MSG_GET_DAILY_LOGIN_REWARD_RESPONSE = 1030,

	/// <summary>
	/// 请求/回复成就信息(只有一个精确值)
	/// </summary>
	MSG_GET_ACH_STATUS_REQUEST = 31,
	/// <summary>
	/// This is the reply to MSG_GET_ACH_STATUS_REQUEST: 31 + 1000 = 1031.
	/// </summary>
	MSG_GET_ACH_STATUS_RESPONSE = 1031,

	/// <summary>
	/// 请求领取奖励成就信息(只有精确值)
	/// </summary>
	MSG_GET_ACH_REWARD_REQUEST = 32,
	/// <summary>
	/// This is the reply to MSG_GET_ACH_REWARD_REQUEST: 32 + 1000 = 1032.
	/// </summary>
	MSG_GET_ACH_REWARD_RESPONSE = 1032,

	/// <summary>
	/// 请求/回复领取比赛信息
	/// </summary>
	MSG_MUL_MATCH_INFO_REQUEST = 33,
	/// <summary>
	/// This is the reply to MSG_MUL_MATCH_INFO_REQUEST: 33 + 1000 = 1033.
	/// </summary>
	MSG_MUL_MATCH_INFO_RESPONSE = 1033,

	/// <summary>
	/// 请求/回复领取推广信息
	/// </summary>
	MSG_GET_PROMOTION_REQUEST = 34,
	/// <summary>
	/// This is the reply to MSG_GET_PROMOTION_REQUEST: 34 + 1000 = 1034.
	/// </summary>
	MSG_GET_PROMOTION_RESPONSE = 1034,

	/// <summary>
	/// 请求观看广告获得金币
	/// </summary>
	MSG_GET_VIDEO_REWARD_REQUEST = 35,

	/// <summary>
	/// 回复观看广告获得金币
	/// </summary>
	MSG_GET_VIDEO_REWARD_RESPONSE = 1035,

	/// <summary>
	/// 请求观看广告加倍奖励
	/// </summary>
	MSG_GET_VIDEO_INCENTIVE_REWARD_REQUEST = 36,

	/// <summary>
	/// 回复观看广告加倍奖励
	/// </summary>
	MSG_GET_VIDEO_INCENTIVE_REWARD_RESPONSE = 1036,

	/// <summary>
	/// 请求邮件
	/// </summary>
	MSG_GET_MAILS_REQUEST = 37,

	/// <summary>
	/// 回复请求邮件
	/// </summary>
	MSG_GET_MAILS_RESPONSE = 1037,

	/// <summary>
	/// 请求领取邮件附件
	/// </summary>
	MSG_HANDLE_MAILS_REQUEST = 38,

	/// <summary>
	/// 回复领取邮件附件
	/// </summary>
	MSG_HANDLE_MAILS_RESPONSE = 1038,

	/// <summary>
	/// 主动信息推送
	/// </summary>
	MSG_NOTICE_RESPONSE = 1039,

	/// <summary>
	/// 请求绑定第三方账户
	/// </summary>
	MSG_LINK_THIRD_ACCOUNT_REQUEST = 40,

	/// <summary>
	/// 回复绑定第三方账户
	/// </summary>
	MSG_LINK_THIRD_ACCOUNT_RESPONSE = 1040,

	/// <summary>
	/// 请求恢复第三方账户
	/// </summary>
	MSG_RESTORE_ACCOUNT_REQUEST = 41,

	/// <summary>
	/// 回复恢复第三方账户
	/// </summary>
	MSG_RESTORE_ACCOUNT_RESPONSE = 1041,

	/// <summary>
	/// 请求返回第三方软件认证后token
	/// </summary>
	MSG_GET_THIRD_TOKEN_REQUEST = 42,

	/// <summary>
	/// 回复返回第三方软件认证后token
	/// </summary>
	MSG_GET_THIRD_TOKEN_RESPONSE = 1042,

	/// <summary>
	/// 请求增量同步玩家账户
	/// </summary>
	MSG_SYNC_USER_ACCOUNT_REQUEST = 43,

	/// <summary>
	/// 回复增量同步玩家账户
	/// </summary>
	MSG_SYNC_USER_ACCOUNT_RESPONSE = 1043,

	/// <summary>
	/// 请求领取绑定账户的奖励
	/// </summary>
	MSG_LINK_THIRD_ACCOUNT_REWARD_REQUEST = 44,

	/// <summary>
	/// 回复领取绑定账户的奖励
	/// </summary>
	MSG_LINK_THIRD_ACCOUNT_REWARD_RESPONSE = 1044,

	/// <summary>
	/// 请求修改基础信息用来生成邀请码
	/// </summary>
	MSG_UPDATE_BASE_INFO_REQUEST = 45,

	/// <summary>
	/// 回复修改基础信息用来生成邀请码
	/// </summary>
	MSG_UPDATE_BASE_INFO_RESPONSE = 1045,

	/// <summary>
	/// 更新推广码
	/// </summary>
	MSG_UPDATE_PROMOTION_ITEM_REQUEST = 46,

	/// <summary>
	/// 客户端请求登录
	/// </summary>
	MSG_LOGIN_REQUEST = 100,

	/// <summary>
	/// 服务器回复登录
	/// </summary>
	MSG_LOGIN_RESPONSE = 1100,

	/// <summary>
	/// 客户端请求创建账户
	/// </summary>
	MSG_CREATE_ACCOUNT_REQUEST = 101,

	/// <summary>
	/// 服务器回复创建账户
	/// </summary>
	MSG_CREATE_ACCOUNT_RESPONSE = 1101,

	/// <summary>
	/// 请求服务器数据校验
	/// </summary>
	MSG_REQUIRE_DATA_REQUEST = 102,

	/// <summary>
	/// 服务器回复数据校验
	/// </summary>
	MSG_REQUIRE_DATA_RESPONSE = 1102,

	/// <summary>
	/// 客户端请求比赛
	/// </summary>
	MSG_MATCH_REQUEST = 206,

	/// <summary>
	/// 服务器回复比赛
	/// </summary>
	MSG_MATCH_RESPONSE = 1206,

	/// <summary>
	/// 请求确认比赛
	/// </summary>
	MSG_MATCH_CONFIRM = 207,

	/// <summary>
	/// 比赛数据
	/// </summary>
	MSG_MATCH_ACTIVE = 208,

	/// <summary>
	/// 请求取消比赛
	/// </summary>
	MSG_MATCH_CANCEL_REQUEST = 209,

	/// <summary>
	/// 回复取消比赛
	/// </summary>
	MSG_MATCH_CANCEL_RESPONSE = 1209,

	/// <summary>
	/// 请求再来一零比赛
	/// </summary>
	MSG_REMATCH_REQUEST = 210,

	/// <summary>
	/// 回复再来一遍比赛
	/// </summary>
	MSG_REMATCH_RESPONSE = 1210,

	/// <summary>
	/// 请求恢复比赛
	/// </summary>
	MSG_RECOVER_REQUEST = 211,

	/// <summary>
	/// 回复恢复比赛
	/// </summary>
	MSG_RECOVER_RESPONSE = 1211,

	/// <summary>
	/// 比赛终结
	/// </summary>
	MSG_MATCH_TERMINATE = 212,

	/// <summary>
	/// 请求枪击信息
	/// </summary>
	MSG_SHOOT_INFO_REQUEST = 501,

	/// <summary>
	/// 回复枪击信息
	/// </summary>
	MSG_SHOOT_INFO_RESPONSE = 1501,

	/// <summary>
	/// 请求/回复角色朝向
	/// </summary>
	MSG_PLAYER_DIR = 502,
	/// <summary>
	/// This is the reply to MSG_PLAYER_DIR, which lacks the _REQUEST suffix but keeps the offset:
	/// 502 + 1000 = 1502.
	/// </summary>
	MSG_PLAYER_DIR_RESPONSE = 1502,

	/// <summary>
	/// 请求/回复角色聊天
	/// </summary>
	MSG_PLAYER_CHAT_REQUEST = 503,
	/// <summary>
	/// This is the reply to MSG_PLAYER_CHAT_REQUEST: 503 + 1000 = 1503.
	/// </summary>
	MSG_PLAYER_CHAT_RESPONSE = 1503,

	/// <summary>
	/// 请求/回复改变枪手
	/// </summary>
	MSG_CHANGE_TURN_REQUEST = 504,
	/// <summary>
	/// This is the reply to MSG_CHANGE_TURN_REQUEST: 504 + 1000 = 1504.
	/// </summary>
	MSG_CHANGE_TURN_RESPONSE = 1504,

	/// <summary>
	/// 回复加时赛
	/// </summary>
	MSG_EXTRA_GAME_RESPONSE = 1505,

	/// <summary>
	/// 请求知道房间状态
	/// </summary>
	MSG_READY_TO_PLAY = 506,

	/// <summary>
	/// 回复知道房间状态
	/// </summary>
	MSG_START_PLAY_STATE = 1506,

	/// <summary>
	/// 请求房间状态（轮换检查）
	/// </summary>
	MSG_ROOM_STATUS_REQUEST = 507,

	/// <summary>
	/// 回复房间状态（轮换检查）
	/// </summary>
	MSG_ROOM_STATUS_RESPONSE = 1507,

	/// <summary>
	/// 请求游戏比赛结果
	/// </summary>
	MSG_GAME_RESULT_REQUEST = 508,

	/// <summary>
	/// 回复游戏比赛结果
	/// </summary>
	MSG_GAME_RESULT_RESPONSE = 1508,

	/// <summary>
	/// 展示游戏胜利失败界面
	/// </summary>
	MSG_GAME_RESULT_SHOW_REQUEST = 509,

	/// <summary>
	/// 请求离开房间
	/// </summary>
	MSG_LEAVE_ROOM_REQUEST = 510,

	/// <summary>
	/// 回复离开房间
	/// </summary>
	MSG_LEAVE_ROOM_RESPONSE = 1510,

	/// <summary>
	/// 请求场景风的数据
	/// </summary>
	MSG_SCENE_VERIFICATION_DATA_REQUEST = 511,

	/// <summary>
	/// 回复场景风的数据
	/// </summary>
	MSG_SCENE_VERIFICATION_DATA_RESPONSE = 1511,

	/// <summary>
	/// 请求更新单人关卡道具
	/// </summary>
	MSG_UPDATE_SINGLE_LEVEL_ITEM_REQUEST = 512,

	/// <summary>
	/// 回复更新单人关卡道具
	/// </summary>
	MSG_UPDATE_SINGLE_LEVEL_ITEM_RESPONSE = 1512,

	/// <summary>
	/// 请求登录房间之前，获取玩家状态
	/// </summary>
	MSG_PLAYER_STATE_REQUEST = 600,

	/// <summary>
	/// 回复登录房间之前，获取玩家状态
	/// </summary>
	MSG_PLAYER_STATE_RESPONSE = 1600,

	/// <summary>
	/// 请求更新玩家设置
	/// </summary>
	MSG_UPDATE_SETTING_REQUEST = 601,

	/// <summary>
	/// 请求获得根据玩家历史随机匹配玩家id
	/// </summary>
	MSG_GET_RANDOM_SOCIAL_IDS_REQUEST = 602,

	/// <summary>
	/// 回复获得根据玩家历史随机匹配玩家id
	/// </summary>
	MSG_GET_RANDOM_SOCIAL_IDS_RESPONSE = 1602,

	/// <summary>
	/// 请求设置ATTEND SCORE
	/// </summary>
	MSG_SET_ATTEND_SCORE = 700,

	/// <summary>
	/// DEBUG自动切换玩家状态
	/// </summary>
	MSG_MANUAL_CHANGE_PLAY_STATE = 1700,

	/// <summary>
	/// 请求解锁所有武器和装备
	/// </summary>
	MSG_UNLOCK_ALL_EQUIPMENT = 701,
}
