/*
 * Fills six statistic rows whose Score labels Awake caches from "Infos/Info 1" to "Info 6". One
 * public overload takes a MulMatchInfoItem whose hit rate and average ring count are stored ready;
 * the other takes a ContestStatisStatus and derives both from shot totals. Both reject null and
 * forward to the private overload, which writes every label. The first four rows are paired counts
 * and the last two are a percentage and an average. UpdateLanguage fills the row captions from
 * strMatchInfos in the same order as the scores.
 */
using UnityEngine;
using Sniper.FileType.UserItem;

public class MatchScore : MonoBehaviour 
{
    /// <summary>
    /// Must match the length of strMatchInfos and the number of "Info N" children, because both
    /// loops and labScores use indices 0 to 5.
    /// </summary>
    private const int SCORE_COUNT = 6;

    /// <summary>
    /// Language keys, each aligned by index with the row "Info i+1" and with the same slot in
    /// labScores.
    /// </summary>
    public string[] strMatchInfos = 
    { 
        "Info_Match_RoundEnterTotalTimes",
        "Info_Match_RoundWinTotalTimes",
        "Info_Match_TimingEnterTotalTimes",
        "Info_Match_TimingWinTotalTimes",
        "Info_Match_RoundHitCenterRate",
        "Info_Match_RoundAvgRingNumber",
    };

    public UILabel[] labScores;

    private void Awake()
    {
        InitInfo();
    }

    private void InitInfo()
    {
        Transform tInfos = transform.Find("Infos");
        // If a row is missing from the prefab, its slot in labScores is left null.
        labScores = new UILabel[SCORE_COUNT];
        for (int i = 0; i < SCORE_COUNT; i++)
        {
            // Child names are one-based: i = 0 looks up "Info 1".
            Transform tInfo = tInfos.Find("Info " + (i + 1).ToString());
            if (null != tInfo)
            {
                labScores[i] = tInfo.Find("Score").GetComponent<UILabel>();
            }
        }
    }

    public void SetMatchScoreInfo(MulMatchInfoItem mulMatchInfoItem)
    {
        if (mulMatchInfoItem == null)
        {
            Debug.Log("MatchScore mulMatchInfoItem is null !!!");
            return;
        }

        // Here the cw counts are read as flat fields of the item, and the two rates are passed on
        // as stored.
        SetMatchScoreInfo(mulMatchInfoItem.m_round_mode_enter_total_times, mulMatchInfoItem.m_round_mode_win_total_times, 
            mulMatchInfoItem.m_timing_mode_enter_total_times, mulMatchInfoItem.m_timing_mode_win_total_times, 
            mulMatchInfoItem.m_cw_round_mode_enter_total_times, mulMatchInfoItem.m_cw_round_mode_win_total_times, 
            mulMatchInfoItem.m_cw_timing_mode_enter_total_times, mulMatchInfoItem.m_cw_timing_mode_win_total_times, 
            mulMatchInfoItem.m_round_mode_hit_center_rate, mulMatchInfoItem.m_round_mode_avg_ring_number);
    }

    public void SetMatchScoreInfo(ContestStatisStatus contestStatisStatus)
    {
        if (contestStatisStatus == null)
        {
            Debug.Log("MatchScore contestStatisStatus is null !!!");
            return;
        }
        // The cw counts sit in the nested m_CWStatStatus. Both rates divide by the total shot
        // count and fall back to 0 when it is 0, so no NaN or Infinity reaches the labels: 3
        // centre hits over 12 shots gives 0.25.
        SetMatchScoreInfo(contestStatisStatus.m_round_mode_enter_total_times, contestStatisStatus.m_round_mode_win_total_times,
            contestStatisStatus.m_timing_mode_enter_total_times, contestStatisStatus.m_timing_mode_win_total_times,
            contestStatisStatus.m_CWStatStatus.m_cw_round_mode_enter_total_times, contestStatisStatus.m_CWStatStatus.m_cw_round_mode_win_total_times,
            contestStatisStatus.m_CWStatStatus.m_cw_timing_mode_enter_total_times, contestStatisStatus.m_CWStatStatus.m_cw_timing_mode_win_total_times,
            contestStatisStatus.m_round_mode_total_shoot_times == 0 ? 0f : (float)contestStatisStatus.m_round_mode_hit_center_times / (float)contestStatisStatus.m_round_mode_total_shoot_times, 
            contestStatisStatus.m_round_mode_total_shoot_times == 0 ? 0f : (float)contestStatisStatus.m_round_mode_total_ring_number / (float)contestStatisStatus.m_round_mode_total_shoot_times);
    }

    private void SetMatchScoreInfo(int round_mode_enter_total_times, int round_mode_win_total_times, int timing_mode_enter_total_times, int timing_mode_win_total_times, 
        int cw_round_mode_enter_total_times, int cw_round_mode_win_total_times, int cw_timing_mode_enter_total_times, int cw_timing_mode_win_total_times, 
        float round_mode_hit_center_rate, float round_mode_avg_ring_number)
    {
        // The cw count comes first: 4 cw entries out of 10 total shows "4/10".
        labScores[0].text = cw_round_mode_enter_total_times.ToString() + "/" + round_mode_enter_total_times.ToString();
        labScores[1].text = cw_round_mode_win_total_times.ToString() + "/" + round_mode_win_total_times.ToString();
        labScores[2].text = cw_timing_mode_enter_total_times.ToString() + "/" + timing_mode_enter_total_times.ToString();
        labScores[3].text = cw_timing_mode_win_total_times.ToString() + "/" + timing_mode_win_total_times.ToString();

        // The rate is a fraction that is scaled to a percent: 0.256 shows "25.60%".
        labScores[4].text = string.Format("{0:0.00}%", round_mode_hit_center_rate * 100);
        // Two decimals without a percent sign: 8.5 shows "8.50".
        labScores[5].text = string.Format("{0:0.00}", round_mode_avg_ring_number);
    }

    public void UpdateLanguage()
    {
        LanguageUtil.SetText(transform.Find("Title/Ttitle"), "Title_Player_MatchScore");

        // Each caption sits at "Info N/Describe" and takes the key at the matching index of
        // strMatchInfos.
        Transform tInfos = transform.Find("Infos");
        for (int i = 0; i < SCORE_COUNT; i++)
        {
            LanguageUtil.SetText(tInfos.Find("Info " + (i + 1).ToString() + "/Describe"), strMatchInfos[i]);
        }
    }
}
