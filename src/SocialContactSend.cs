/*
 * Drives a chat picker panel with an emoji grid and a text-phrase grid, opened and closed by
 * tweening its background size and the alpha of the two scroll panels. Init must run first: it
 * finds the child widgets, clones the template grid items, hooks the wrap contents to SetEmojiInfo
 * and SetTextInfo so recycled items get the right sprite, label and index, and finds the
 * UIPlayGame ancestor. Clicking an item sends its index through UIPlayGame.OnSendPlayerChat and
 * hides the panel. While the panel is shown, a global click listener hides it on any click outside
 * list_ScreenExceptObject, except during a short lock right after opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialContactSend : MonoBehaviour {

    private UISprite sprBg;  
    [HideInInspector]
    public bool IsShow;                         

    /// <summary>
    /// ShowSocialContact sets this and OnUnlock clears it after unlockTime seconds. While it is
    /// true, OnClickScreen ignores outside clicks, so the panel is not closed right after it opens.
    /// </summary>
    private bool islock = false;     // 锁定操作            

    private UIPlayGame m_UIPlayGame;    // UIPlayGame 父节点

    public Transform tBtnSocial;

    //除UI Icon Chat 外非界面面板，点击后能关闭Icon Chat
    public List<GameObject> list_ScreenExceptObject;

    #region  表情
    private int EXPRESSION_COUNT = 15;
    private float unlockTime = 0.4f;

    private UIScrollView scrollEmoji;
    private UIGrid girdEmoji;
    private MyWrapContent wrapContentEmoji;
    private List<GameObject> list_Emoji;

    /// <summary>
    /// Number of emoji entries the wrap content can show. Five item objects are recycled across
    /// these entries.
    /// </summary>
    private int EMOJI_COUNT = 16;
    private string strEmojiName = "emoji_";    // emoji icon   emoji_01     emoji_02
    #endregion

    #region  文本表情
    private UIScrollView scrollText;
    private UIGrid girdText;
    private MyWrapContent wrapContentText;
    private List<GameObject> list_Text;

    /// <summary>
    /// Phrases are laid out three per row, so the text wrap content gets Text_COUNT / 3 = 4 rows.
    /// </summary>
    private int Text_COUNT = 12;
    #endregion

    private Vector2 BG_Area_Expand = new Vector2(680, 440);
    private Vector2 BG_Area_Shrink = new Vector2(100, 86);

    public void Init()
    {
        Transform tUI = transform;

        // This list is created before InitGenerateEmoji and InitGenerateText, which add their
        // items to it.
        list_ScreenExceptObject = new List<GameObject>();

        sprBg = tUI.Find("Expression/BG").GetComponent<UISprite>();

        tBtnSocial = tUI.Find("Expression/BtnSocial");

        list_ScreenExceptObject.Add(sprBg.gameObject);

        IsShow = false;

        InitGenerateEmoji();
        InitGenerateText();

        // 找到父节点
        Transform parentPanel = transform;
        // Walks from this object up through each ancestor and stops at the first one that has a
        // UIPlayGame. If none has one, m_UIPlayGame stays null: the click handlers then skip
        // sending but still hide the panel.
        do
        {
            m_UIPlayGame = parentPanel.gameObject.GetComponent<UIPlayGame>();

            if (null != m_UIPlayGame)
                break;

            parentPanel = parentPanel.parent;

        } while (null != parentPanel);
    }

    public void Update()
    {
        // Keyboard shortcuts: A opens the panel and B closes it, alongside the click-driven paths.
        if (Input.GetKeyDown(KeyCode.A))
        {
            ShowSocialContact();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            HideSocialContact();
        }
    }

    /// <summary>
    /// 点击表情面板上的表情按钮
    /// </summary>
    private void OnClickExpression(ButtonBase buttonBase)
    {
        Debug.Log(" buttonBase.index  = " + buttonBase.index);

        if (null != m_UIPlayGame)
        {
            // The index is 1-based. SetEmojiInfo sets it to infoIndex + 1; the template starts at
            // 1.
            m_UIPlayGame.OnSendPlayerChat(State.ChatMsgType.chat_msg_type_expression, buttonBase.index);
        }

        HideSocialContact();
    }

    /// <summary>
    /// 点击文本表情面板上的文本表情按钮
    /// </summary>
    private void OnClickText(ButtonBase buttonBase)
    {
        if (null != m_UIPlayGame)
        {
            // SetTextInfo sets this index to row * 3 + position, so it runs from 1 to Text_COUNT.
            m_UIPlayGame.OnSendPlayerChat(State.ChatMsgType.chat_msg_type_text, buttonBase.index);
        }
        HideSocialContact();
    }

    private void OnClickScreen(GameObject selectObject)
    {
        // 遍历查找
        if (list_ScreenExceptObject.Contains(selectObject))
        {
            return;
        }

        if (islock)
            return;

        HideSocialContact();   
    }

    /// <summary>
    /// 显示社交图标窗体
    /// </summary>
    public void ShowSocialContact()
    {
        // Tweens the background between the expanded and shrunk sizes and both scroll panels'
        // alpha between 1 and 0. HideSocialContact runs the same tweens with each pair of values
        // swapped and shorter alpha times.
        TweenSize.StartScroll(sprBg, BG_Area_Expand, BG_Area_Shrink, 0.15f);
        TweenPanelAlpha.StartScroll(scrollEmoji.panel, 1, 0, 0.2f);
        TweenPanelAlpha.StartScroll(scrollText.panel, 1, 0, 0.2f);

        BubbleTools.SetActive(tBtnSocial.gameObject, false, false);  

        islock = true;
        // Cancelling first means repeated opens restart the lock timer instead of queueing several
        // OnUnlock calls.
        CancelInvoke("OnUnlock");
        Invoke("OnUnlock", unlockTime);

        // Registers OnClickScreen for every click while the panel is open; HideSocialContact makes
        // the same call with false.
        UIMgr.Instance.Do_OnAllClick(OnClickScreen, true);
        IsShow = true;
    }

    /// <summary>
    /// 隐藏社交图标窗体
    /// </summary>
    public void HideSocialContact()
    {
        TweenSize.StartScroll(sprBg, BG_Area_Shrink, BG_Area_Expand, 0.15f);
        TweenPanelAlpha.StartScroll(scrollEmoji.panel, 0f, 1, 0.12f);
        TweenPanelAlpha.StartScroll(scrollText.panel, 0f, 1, 0.12f);
    
        BubbleTools.SetActive(tBtnSocial.gameObject, true, true);  

        UIMgr.Instance.Do_OnAllClick(OnClickScreen, false);

        IsShow = false;
    }


    private void OnUnlock()
    {
        islock = false;
    }

    #region 表情

    private void InitGenerateEmoji()
    {
        Transform tUI = transform;

        list_Emoji = new List<GameObject>();

        scrollEmoji = tUI.Find("Expression/Emoji/ScrollView Emoji").GetComponent<UIScrollView>();
        girdEmoji = tUI.Find("Expression/Emoji/ScrollView Emoji/Grid").GetComponent<UIGrid>();
        wrapContentEmoji = tUI.Find("Expression/Emoji/ScrollView Emoji/Grid").GetComponent<MyWrapContent>();

        // The grid's first child serves as the template: it stays as the first item and is cloned
        // for the rest.
        GameObject goGrid = girdEmoji.transform.GetChild(0).gameObject;

        ButtonBase buttonBase = ButtonBase.SetClickEvent(goGrid.gameObject, OnClickExpression, ButtonBase.TweenType.TweenScale);
        // Clones copy this index, and SetEmojiInfo overwrites it whenever the wrap content
        // initializes an item.
        buttonBase.index = 1;   // 默认为1

        list_Emoji.Add(goGrid);

        // 1 表示已经实例化一个了
        for(int i = 1; i < 5; ++ i)
        {
            GameObject go = Instantiate(goGrid) as GameObject;
            go.name = "Emoji " + string.Format("{0:00}", (i + 1));
            go.transform.SetParent(goGrid.transform.parent);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ButtonBase.SetClickEvent(go.gameObject, OnClickExpression, ButtonBase.TweenType.TweenScale);
            list_Emoji.Add(go);
        }

        wrapContentEmoji.onInitializeItem += SetEmojiInfo;
        wrapContentEmoji.maxIndex = EMOJI_COUNT;
        wrapContentEmoji.ResetForceChildPositions();

        list_ScreenExceptObject.AddRange(list_Emoji);
    }

    #endregion

    #region 文本表情

    private void InitGenerateText()
    {
        Transform tUI = transform;

        list_Text = new List<GameObject>();

        scrollText = tUI.Find("Expression/Text/ScrollView Text").GetComponent<UIScrollView>();
        girdText = tUI.Find("Expression/Text/ScrollView Text/Grid").GetComponent<UIGrid>();
        wrapContentText = tUI.Find("Expression/Text/ScrollView Text/Grid").GetComponent<MyWrapContent>();

        GameObject goGrid = girdText.transform.GetChild(0).gameObject;

        // Each text row holds three buttons, Text 01 to Text 03, all routed to OnClickText. Each
        // button is added to the exception list so that clicking it does not count as an outside
        // click.
        ButtonBase ButtonBase_01 = ButtonBase.SetClickEvent(goGrid.transform.Find("Text 01").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);
        ButtonBase ButtonBase_02 = ButtonBase.SetClickEvent(goGrid.transform.Find("Text 02").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);
        ButtonBase ButtonBase_03 = ButtonBase.SetClickEvent(goGrid.transform.Find("Text 03").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);

        list_ScreenExceptObject.Add(ButtonBase_01.gameObject);
        list_ScreenExceptObject.Add(ButtonBase_02.gameObject);
        list_ScreenExceptObject.Add(ButtonBase_03.gameObject);

        list_Text.Add(goGrid);

        // 1 表示已经实例化一个了
        for (int i = 1; i < 4; ++ i)
        {
            GameObject go = Instantiate(goGrid) as GameObject;
            go.name = "Text " + string.Format("{0:0}", (i + 1));
            go.transform.SetParent(goGrid.transform.parent);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ButtonBase bb_01 = ButtonBase.SetClickEvent(go.transform.Find("Text 01").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);
            ButtonBase bb_02 = ButtonBase.SetClickEvent(go.transform.Find("Text 02").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);
            ButtonBase bb_03 = ButtonBase.SetClickEvent(go.transform.Find("Text 03").gameObject, OnClickText, ButtonBase.TweenType.TweenScale);

            list_ScreenExceptObject.Add(bb_01.gameObject);
            list_ScreenExceptObject.Add(bb_02.gameObject);
            list_ScreenExceptObject.Add(bb_03.gameObject);

            list_Text.Add(go);
        }

        wrapContentText.onInitializeItem += SetTextInfo;
        wrapContentText.maxIndex = Text_COUNT / 3;
        wrapContentText.ResetForceChildPositions();

        list_ScreenExceptObject.AddRange(list_Text);
    }

    #endregion

    public void SetEmojiInfo(GameObject obj, int realIndex, int infoIndex)
    {
        if (null == obj)
        {
            return;
        }

        UISprite sprClothIcon = obj.transform.Find("EmojiBg/emoji").GetComponent<UISprite>();
        if (null != sprClothIcon)
        {
            // For example, infoIndex 4 gives the sprite name emoji_05 and button index 5.
            sprClothIcon.spriteName = strEmojiName + string.Format("{0:00}", infoIndex + 1);
        }

        ButtonBase bbComponent = obj.GetComponent<ButtonBase>();
        if (null != bbComponent)
        {
            bbComponent.index = infoIndex + 1;
        }
    }

    public void SetTextInfo(GameObject obj, int realIndex, int infoIndex)
    {
        if (null == obj)
        {
            return;
        }

        ButtonBase text_Tween_01 = obj.transform.Find("Text 01").GetComponent<ButtonBase>();
        ButtonBase text_Tween_02 = obj.transform.Find("Text 02").GetComponent<ButtonBase>();
        ButtonBase text_Tween_03 = obj.transform.Find("Text 03").GetComponent<ButtonBase>();

        UILabel lbText_01 = obj.transform.Find("Text 01/TextBg/Text").GetComponent<UILabel>();
        UILabel lbText_02 = obj.transform.Find("Text 02/TextBg/Text").GetComponent<UILabel>();
        UILabel lbText_03 = obj.transform.Find("Text 03/TextBg/Text").GetComponent<UILabel>();

        // Row infoIndex covers phrases 3*infoIndex+1 to 3*infoIndex+3. For infoIndex 2, the
        // buttons get indices 7, 8 and 9 and the label keys Info_Chat_Text_07 to
        // Info_Chat_Text_09.
        text_Tween_01.index = infoIndex  * 3 + 1;
        text_Tween_02.index = infoIndex * 3 + 2;
        text_Tween_03.index = infoIndex* 3 + 3;

        lbText_01.text = LanguageUtil.GetValue("Info_Chat_Text_" + string.Format("{0:00}", infoIndex * 3 + 1));
        lbText_02.text = LanguageUtil.GetValue("Info_Chat_Text_" + string.Format("{0:00}", infoIndex * 3 + 2));
        lbText_03.text = LanguageUtil.GetValue("Info_Chat_Text_" + string.Format("{0:00}", infoIndex * 3 + 3));
    }
}
