/*
 * Shows an emoji or preset text message received from the other player, then hides it.
 * SetChatMsgInfo switches between the expression and text children and fills in the one chosen
 * from msgId. ShowSocialContactReceive pops the cell in and schedules a hide after 1.2 s.
 * HideSocialContactReceive plays the exit, and 0.2 s later HideUp clears isShow and raises
 * onHideUp.
 */
using Google.ProtocolBuffers.Collections;
using Sniper.ProtoBuf;
using System;
using UnityEngine;

public class SocialContactReceive : MonoBehaviour
{
    private Transform tExpressionCell;

    private UISprite sprIconExpression;
    private UILabel labIconText;

    private Transform tChatType_Expression;
    private Transform tChatType_Text;

    // emoji_
    private string strEmojiName = "emoji_";
    //Info_Chat_Text_
    private string strTestName = "Info_Chat_Text_";

    [HideInInspector]
    public bool isShow = false;
    public Action onHideUp;

    public void Init()
    {
        var tragetTransform = transform;
        //---root
        tExpressionCell = tragetTransform.Find("ExpressionCell");
        sprIconExpression = tExpressionCell.Find("Expression/IconExpression").GetComponent<UISprite>();
        labIconText = tExpressionCell.Find("Text/IconText").GetComponent<UILabel>();
        tChatType_Expression = tExpressionCell.Find("Expression");
        tChatType_Text = tExpressionCell.Find("Text");

        BubbleTools.SetActive(tExpressionCell.gameObject, false);
    }

    public void SetChatMsgInfo(State.ChatMsgType chatMsgType,
        int msgId)
    {
        switch (chatMsgType)
        {
            case State.ChatMsgType.chat_msg_type_expression:
                {
                    NGUITools.SetActive(tChatType_Expression.gameObject, true);
                    NGUITools.SetActive(tChatType_Text.gameObject, false);
                    // Ids are padded to two digits: 3 gives "emoji_03" and 12 gives "emoji_12";
                    // the text case builds its language key the same way. Other message types
                    // leave the previous content.
                    sprIconExpression.spriteName = strEmojiName + string.Format("{0:00}", msgId);
                    break;
                }
            case State.ChatMsgType.chat_msg_type_text:
                {
                    NGUITools.SetActive(tChatType_Expression.gameObject, false);
                    NGUITools.SetActive(tChatType_Text.gameObject, true);
                    labIconText.text = LanguageUtil.GetValue(strTestName + string.Format("{0:00}", msgId));
                    break;
                }
        }
    }

    public void ShowSocialContactReceive()
    {
        BubbleTools.SetActive(tExpressionCell.gameObject, true, true);
        // Cancelling the pending hide first means a new message restarts the 1.2 s window instead
        // of being cut short by the older one.
        this.CancelInvoke("HideSocialContactReceive");
        this.Invoke("HideSocialContactReceive", 1.2f);
        isShow = true;
    }

    public void HideSocialContactReceive()
    {
        BubbleTools.SetActive(tExpressionCell.gameObject, false, true);
        // isShow stays true through the 0.2 s exit and clears only when HideUp runs.
        this.CancelInvoke("HideUp");
        this.Invoke("HideUp", 0.2f);
    }

    //显示
    private void ShowUp()
    {
    }

    //隐藏
    private void HideUp()
    {
        isShow = false;
        if (onHideUp != null)
        {
            onHideUp();
        }
    }
}
