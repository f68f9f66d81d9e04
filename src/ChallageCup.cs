/*
 * Shows two rank badges, one for the last match and one for the best earlier match, on a prefab
 * whose child nodes are found by path. Awake caches those nodes, so the setters work only after
 * Awake has run. The two object overloads reject null and pass their two rank fields to the int
 * overload, which does all the drawing. A negative rank shows the "BadgeNoRank" node; any other
 * rank shows a badge from the reward config and a one-based rank number. UpdateLanguage separately
 * fills the title and the two captions from language keys.
 */
using UnityEngine;
using Sniper.FileType.UserItem;

public class ChallageCup : MonoBehaviour 
{
    private UILabel labLastRank;
    private UISprite sprLastBadgeIcon;
    private Transform tLastBadgeNoRank;
    private Transform tLastRankFloor;
    private UISprite sprLastBadgeLv;

    private UILabel labBestRank;
    private UISprite sprBestBadgeIcon;
    private Transform tBestBadgeNoRank;
    private Transform tBestRankFloor;
    private UISprite sprBestBadgeLv;

    /// <summary>
    /// Re-reads the config manager from the GameData singleton on every access instead of caching
    /// it.
    /// </summary>
    private ConfigFileDataMgr Game_ConfigFileMgr
    {
        get
        {
            return GameData.Instance().ConfigFileMgr;
        }
    }

    private void Awake()
    {
        InitInfo();
    }

    /// <summary>
    /// Every path must exist under this transform: Find returns null for a missing child, and
    /// calling GetComponent on that null throws.
    /// </summary>
    private void InitInfo()
    {
        Transform t = this.transform;

        labLastRank = t.Find("LastRank/RankFloor/Rank").GetComponent<UILabel>();
        sprLastBadgeIcon = t.Find("LastRank/BadgeIcon").GetComponent<UISprite>();
        tLastBadgeNoRank = t.Find("LastRank/BadgeNoRank");
        tLastRankFloor = t.Find("LastRank/RankFloor");
        sprLastBadgeLv = t.Find("LastRank/BadgeIcon/Lv").GetComponent<UISprite>();

        labBestRank = t.Find("BestRank/RankFloor/Rank").GetComponent<UILabel>();
        sprBestBadgeIcon = t.Find("BestRank/BadgeIcon").GetComponent<UISprite>();
        tBestBadgeNoRank = t.Find("BestRank/BadgeNoRank");
        tBestRankFloor = t.Find("BestRank/RankFloor");
        sprBestBadgeLv = t.Find("BestRank/BadgeIcon/Lv").GetComponent<UISprite>();
    }

    public void SetChallageCupInfo(MulMatchInfoItem mulMatchInfoItem)
    {
        if (mulMatchInfoItem == null)
        {
            Debug.Log("mulMatchInfoItem is null !!!");
            return;
        }

        // The int overload takes the best rank first and the last rank second, so the two fields
        // are passed in that order.
        SetChallageCupInfo(mulMatchInfoItem.m_pre_match_best_rank, mulMatchInfoItem.m_last_match_rank);
    }

    public void SetChallageCupInfo(UserInfoItem userInfoItem)
    {
        if (userInfoItem == null)
        {
            Debug.Log("userInfoItem is null !!!");
            return;
        }

        SetChallageCupInfo(userInfoItem.m_pre_match_best_rank, userInfoItem.m_last_match_rank);
    }

    public void SetChallageCupInfo(int pre_match_best_rank, int last_match_rank)
    {
        // Ranks are zero-based and negative means unranked, so exactly one of the no-rank node or
        // the badge and rank floor pair is active.
        NGUITools.SetActive(tLastBadgeNoRank.gameObject, 0 > last_match_rank);
        NGUITools.SetActive(sprLastBadgeIcon.gameObject,0 <= last_match_rank);
        NGUITools.SetActive(tLastRankFloor.gameObject, 0 <= last_match_rank);

        if (0 <= last_match_rank)
        {
            // The rank is looked up twice in WorldLdbdRewardCfg, once for the badge icon and once
            // for the level sprite, and each id becomes a sprite name through TextureUtil.
            sprLastBadgeIcon.spriteName = TextureUtil.GetTextureName(Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(last_match_rank).m_BadgeIcon);
            sprLastBadgeLv.spriteName = TextureUtil.GetTextureName(Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(last_match_rank).m_BadgeLevel);
            // Shown one-based: a stored rank of 0 displays "1".
            labLastRank.text = (last_match_rank + 1).ToString();
        }

        // The best rank follows the same rule: a negative value hides the badge and shows the
        // no-rank node.
        NGUITools.SetActive(tBestBadgeNoRank.gameObject, 0 > pre_match_best_rank);
        NGUITools.SetActive(sprBestBadgeIcon.gameObject, 0 <= pre_match_best_rank);
        NGUITools.SetActive(tBestRankFloor.gameObject, 0 <= pre_match_best_rank);

        if (0 <= pre_match_best_rank)
        {
            sprBestBadgeIcon.spriteName = TextureUtil.GetTextureName(Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(pre_match_best_rank).m_BadgeIcon);
            sprBestBadgeLv.spriteName = TextureUtil.GetTextureName(Game_ConfigFileMgr.WorldLdbdRewardCfg.IndexOfRank(pre_match_best_rank).m_BadgeLevel);
            labBestRank.text = (pre_match_best_rank + 1).ToString();
        }
    }

    public void UpdateLanguage()
    {
        Transform t = transform;
        // The null check covers a missing UILabel component, but a missing path still throws on
        // GetComponent.
        UILabel label = t.Find("Title/Ttitle").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("Title_Player_ChallageCup");
        }

        label = t.Find("BestRank/LabScore").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("Topic_BestScore");
        }

        label = t.Find("LastRank/LabScore").GetComponent<UILabel>();
        if (null != label)
        {
            label.text = LanguageUtil.GetValue("Topic_LastScore");
        }
    }
}
