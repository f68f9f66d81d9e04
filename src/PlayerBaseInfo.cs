/*
 * Fills a player header widget (avatar, name, id, cup count and a rank badge) from either the
 * local player's match data or another user's profile data. Child widgets are looked up once in
 * Awake, so every path used there must exist before any setter runs. Both data-specific overloads
 * funnel into the string overload, which writes the labels and picks between the badge icon and
 * the no-rank marker. Each overload then adjusts badge visibility after that call, so the order of
 * the calls matters.
 */
using UnityEngine;

public class PlayerBaseInfo : MonoBehaviour 
{
	Sniper.Avatar.AvatarNodeSc avatarNodeSc;
	UILabel labPlayerName;
	UILabel labPlayerId;
	UILabel labCup;
    UISprite sprBadgeLv;
	UISprite sprCurrentBadgeIcon;
    Transform tBadgeNoRank;
    
    PlayerComData Game_PlayerComData
    {
        get { return GameData.Instance().PlayerComData; }
    }

    PlayerData Game_PlayerData
    {
        get { return GameData.Instance().PlayerData; }
    }

    ConfigFileDataMgr Game_ConfigFileMgr
    {
        get { return GameData.Instance().ConfigFileMgr; }
    }

    void Awake()
    {
        InitInfo();
    }

    void InitInfo()
    {
        Transform tPlayerBaseInfo = transform;
        avatarNodeSc = tPlayerBaseInfo.Find("AvatarNodeSc").GetComponent<Sniper.Avatar.AvatarNodeSc>();

        labPlayerName = tPlayerBaseInfo.Find("PlayerName").GetComponent<UILabel>();
        labPlayerId = tPlayerBaseInfo.Find("PlayerId/PlayerIdNum").GetComponent<UILabel>();
        labCup = tPlayerBaseInfo.Find("MMR/MMRLabel").GetComponent<UILabel>();

        sprCurrentBadgeIcon = tPlayerBaseInfo.Find("BadgeIcon").GetComponent<UISprite>();

        tBadgeNoRank = tPlayerBaseInfo.Find("BadgeNoRank");

        sprBadgeLv = transform.transform.Find("BadgeIcon/Lv").GetComponent<UISprite>();
    }


    public void SetPlayerBaseInfo(Sniper.FileType.UserItem.MulMatchInfoItem mulMatchInfoItem)
    {
		avatarNodeSc.UpdateInfo(Game_PlayerData.BaseItem, true);

		// A negative rank means unranked on that board. The result is the smaller non-negative
		// value of the match rank and the world rank, or -1 if both are negative. For example,
		// match 12 and world 5 gives 5, and match 12 and world -1 gives 12.
		long rank = -1;

        if (mulMatchInfoItem.m_cur_match_rank < 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank < 0)
        {
            rank = -1;
        }
        else if (mulMatchInfoItem.m_cur_match_rank >= 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank < 0)
        {
            rank = mulMatchInfoItem.m_cur_match_rank;
        }
        else if (mulMatchInfoItem.m_cur_match_rank < 0 && Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank >= 0)
        {
            rank = Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank;
        }
        else
        {
            rank = Mathf.Min((int)Game_PlayerComData.LocelLeaderboardState.m_SelfWorldRank, mulMatchInfoItem.m_cur_match_rank);
        }

		SetPlayerBaseInfo(Game_PlayerData.BaseItem.m_Id, Game_PlayerData.BaseItem.m_Name, Game_PlayerData.Cup, rank);		
        // Re-enabled here because the profile overload disables these same sprites on this
        // component.
        sprCurrentBadgeIcon.enabled = true;
        sprBadgeLv.enabled = true;
    }

    //For Profile
    public void SetPlayerBaseInfo(Sniper.FileType.UserItem.UserInfoItem userInfoItem)
    {
        avatarNodeSc.UpdateInfo(userInfoItem.m_SimpleUserData, true);

        SetPlayerBaseInfo(userInfoItem.m_SimpleUserData.m_Id, userInfoItem.m_SimpleUserData.m_Name, userInfoItem.m_SimpleUserData.m_Cup, userInfoItem.m_cur_match_rank);
        // Runs after the shared setter, so any badge it activated keeps its sprites disabled, and
        // the no-rank marker is hidden too, leaving no badge visible at all.
        sprCurrentBadgeIcon.enabled = false;
        sprBadgeLv.enabled = false;

        NGUITools.SetActive(tBadgeNoRank.gameObject, false);
    }

    public void SetPlayerBaseInfo(string id, string name, long cup, long cur_match_rank)
    {
        labPlayerId.text = id;
        labPlayerName.text = name;
        labCup.text = cup.ToString();

        // Exactly one of the no-rank marker and the badge icon object is active, chosen by the
        // sign of the rank.
        NGUITools.SetActive(tBadgeNoRank.gameObject, cur_match_rank < 0);        
        NGUITools.SetActive(sprCurrentBadgeIcon.gameObject, cur_match_rank >= 0);
        if (cur_match_rank >= 0)
        {
            // The rank is mapped to a reward config entry, whose icon and level names become the
            // badge sprite names.
            Sniper.FileType.ConfigItem.WorldLdbdRewardCfgItem worldLdbdRewardCfgItem = Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(cur_match_rank);

            sprCurrentBadgeIcon.spriteName = TextureUtil.GetTextureName(worldLdbdRewardCfgItem.m_BadgeIcon);
            sprBadgeLv.spriteName = TextureUtil.GetTextureName(worldLdbdRewardCfgItem.m_BadgeLevel);
        }
    }

    public void UpdateLanguage()
    {
    }
}
