/*
 * Scoreboard of five rounds for one player. Start clears labels named 1 to 5 under ScoreTable,
 * SetScore fills them in order, and the table is shown or hidden by scaling, with the cross button
 * hiding it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoundTable : MonoBehaviour 
{
    private UISprite avatar = null;
    private UILabel playerName = null;

    private List<UILabel> scoreLabelList = new List<UILabel>();

    private int curRound = 0;

    void Start()
    {
        Transform scoreTable = transform.Find("ScoreTable");

        for (int i = 0; i < 5; i++)
        {
            UILabel label = scoreTable.Find((i + 1).ToString()).GetComponent<UILabel>();
            label.text = string.Empty;

            scoreLabelList.Add(label);
        }

        ButtonBase.SetClickEvent(transform.Find("CrossBtn")
                                 , OnCrossBtnClick, ButtonBase.TweenType.TweenColor);
    }

    public void SetPlayerInfo(string avatarName, string name)
    {
        // Labels are looked up lazily, so this works whether or not Start has run.
        if (null == avatar)
            avatar = transform.Find("Avatar").GetComponent<UISprite>();

        if (null == playerName)
            playerName = transform.Find("PlayerName").GetComponent<UILabel>();

        avatar.spriteName = avatarName;
        playerName.text = name;
    }

    /// <summary>
    /// 设置分数,自动移动下标;
    /// </summary>
    /// <param name="score"></param>
    public void SetScore(int score)
    {
        // Calls after the fifth score are ignored. Before Start fills the list its count is zero,
        // so every call is ignored.
        if (this.curRound >= scoreLabelList.Count)
            return;
        
        // Negative scores are shown as 0.
        score = Mathf.Max(0, score);
        scoreLabelList[curRound].text = score.ToString();
        curRound++;
    }

    public void SetRoundTableState(bool isActive)
    {
        // Scales to full size or to zero over 0.2 seconds instead of deactivating the object.
        if (isActive)
            TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        else
            TweenScale.Begin(gameObject, 0.2f, Vector3.zero);
    }

	private void OnCrossBtnClick(ButtonBase btnBase)
    {
        SetRoundTableState(false);
    }
}
