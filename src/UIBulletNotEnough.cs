/*
 * Pop-up panel shown when a bullet has run out. Its bullet is the one named by
 * Game_InteractData.NotEnough_BulletId, and the panel shows that bullet's icon and name. "No
 * thanks" and the cross button both just call OnEscapeKeyPressed. Confirm either checks the price
 * of the bullet's first store entry against the player's gems or coins and then requests the
 * purchase or shows a shortage notice, or it opens the arsenal panel. The fade-in staggers
 * BubbleMgr cells, and the fade-out schedules DestroySelf.
 */
using UnityEngine;
using Sniper.Util;
using Sniper.FileType.ConfigItem;
using static State;
using Sniper.Mgr;
using Sniper.Audio;
using Sniper.FileType.UserItem;

public class UIBulletNotEnough : PanelBase 
{
    private BubbleMgr bubbleMgr;
    private BulletCfgItem m_BulletInfo;
	
	/// <summary>
	/// NGUI colour tag placed in front of the bullet name. The text that follows switches back to
	/// white with [FFFFFF].
	/// </summary>
	private static string colorExtra = "[66CD00]";

    protected override void Init()
    {
        // The isInit guard keeps a second Init call from setting the label again or adding the
        // button events a second time.
        if (isInit == true)
        {
            return;
        }

        isInit = true;

        InitBulletNotEnoughInfo();
        InitGenerateButtons();
	}
	
	public override float FadeIn()
	{
        // Only the first FadeIn caches BubbleMgr and sets its delays. Cell 0 starts at once and
        // cell i waits i*0.03+0.2 s, so cell 1 waits 0.23 s and cell 3 waits 0.29 s.
        if (null == bubbleMgr)
        {
            bubbleMgr = transform.GetComponent<BubbleMgr>();
            bubbleMgr.bubbleList[0].delayTime = 0f;
            for (int i = 1; i < bubbleMgr.bubbleList.Count; i++)
            {
                bubbleMgr.bubbleList[i].delayTime = i * 0.03f + 0.2f;
            }
        }
        return bubbleMgr.FadeIn(0, -1);
	}
	
	public override float FadeOut(bool dontDestroy)
	{
        if (true == isFadeOut)
        {
            // Relies on FadeIn having cached bubbleMgr. The destroy waits for the bubble fade-out
            // plus a 0.2 s margin, and that total is returned to the caller.
            float fadeOutTime = bubbleMgr.FadeOut() + 0.2f;
            DestroySelf(fadeOutTime);
            return fadeOutTime;
        }
        else
        {
            // Without an animated fade-out, destruction waits UnFadeOutTime when dontDestroy is
            // true and happens at once otherwise. Either way the method returns 0.
            DestroySelf(dontDestroy == true ? UnFadeOutTime : 0f);
            return 0f;
        }
    }
    private void InitBulletNotEnoughInfo()
    {
        Transform tBullenNotEnoughInfo = transform.Find("Adapte_S/Container");
        UISprite sprBullet = tBullenNotEnoughInfo.Find("Cell 1/BulletIcon").GetComponent<UISprite>();
        UILabel labNotEnoughInfo = tBullenNotEnoughInfo.Find("Cell 2/NotEnoughInfo").GetComponent<UILabel>();

        // The bullet id is set elsewhere before the panel opens, and a lookup that gives null is
        // handled in the else branch below.
        m_BulletInfo = Game_ConfigFileMgr.BulletCfg[Game_InteractData.NotEnough_BulletId];

        if (m_BulletInfo != null)
        {
            if (null != sprBullet)
            {
                sprBullet.spriteName = Game_ConfigFileMgr.PictureCfg[m_BulletInfo.m_IconId].m_Name;
                sprBullet.MakePixelPerfect();
            }

            if (null != labNotEnoughInfo)
            {
                // UpdateLanguage later rewrites this label with a localized line, as long as
                // m_BulletInfo is set.
                labNotEnoughInfo.text = colorExtra + m_BulletInfo.m_Name + "[FFFFFF]out of numer,/n buy it right now?s";
            }
        }
        else
        {
            Debug.Log ("Game_InteractData.NotEnough_BulletId is error !!!");
        }
    }

    private void InitGenerateButtons()
    {
        Transform tContainer = transform.Find("Adapte_S/Container");
        ButtonBase.SetClickEvent(tContainer.Find("Cell 3/BtnNoThanks"), OnClickNoThanks, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("Cell 4/BtnConfirm"), OnClickConfirm, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tContainer.Find("Title Anchor/BtnCross"), OnClickCancel, ButtonBase.TweenType.TweenScale);
    }

    public void OnClickNoThanks(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

    public void OnClickConfirm(ButtonBase button)
    {
		if (m_BulletInfo == null) {
            Debug.Log ("bulletInfo is null");
			OnEscapeKeyPressed ();
			return;
		}

        // Only m_Access == 1 takes the purchase path here; any other value opens the UIArsenal
        // panel instead.
        if (1 == m_BulletInfo.m_Access)
        {
            ConsumeResult consumeResult = ConsumeResult.Error;
            // Only the first entry of StoreIdList is used, both for the price lookup and for the
            // purchase request.
            StoreBulletCfgItem storeBulletCfgItem = Game_ConfigFileMgr.StoreBulletCfg[m_BulletInfo.StoreIdList[0].m_Id];
            if (storeBulletCfgItem == null)
            {
                Debug.Log("storeBulletCfgItem is null!!!");
                // This early return skips OnEscapeKeyPressed, so the panel stays open.
                return;
            }

            // A price id of 1 is checked against gems and 0 against coins. Any other id leaves
            // Error, which does nothing in the switch but still reaches OnEscapeKeyPressed.
            if (1 == storeBulletCfgItem.m_PricesItem.m_Id)
            {
                // The check is inclusive: a price of 50 with exactly 50 gems is OK.
                if (Game_PlayerData.gem >= storeBulletCfgItem.m_PricesItem.m_Num)
                {
                    consumeResult = ConsumeResult.OK;
                }
                else
                {
                    consumeResult = ConsumeResult.ShortageDiamond;
                }
            }
            else if (0 == storeBulletCfgItem.m_PricesItem.m_Id)
            {
                if (Game_PlayerData.coin >= storeBulletCfgItem.m_PricesItem.m_Num)
                {
                    consumeResult = ConsumeResult.OK;
                }
                else
                {
                    consumeResult = ConsumeResult.ShortageGold;
                }
            }

            switch (consumeResult)
            {
                case ConsumeResult.OK:
					// The flag is set before the request, which asks for one unit of the first
					// store entry by its type and id.
					Game_InteractData.IsAutoEquipBullet = true;
					DealMgr.PrepareBuyItemRequest (m_BulletInfo.StoreIdList [0].m_Type, m_BulletInfo.StoreIdList [0].m_Id, 1);
                    break;
                case ConsumeResult.ShortageDiamond:
                case ConsumeResult.ShortageGold:
                    if (null != UINotify.Instance)
                    {
                        UINotify.Instance.EnableConsumeResult(consumeResult);
                    }
                    break;
                case ConsumeResult.Error:
                    break;
            }
        }
        else
        {
            UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIArsenal, UIMgr.UIPanelMode.Panel);
        }
        // Every outcome except a missing store item ends here, including the Error case.
        OnEscapeKeyPressed();
    }

    public void OnClickCancel(ButtonBase button)
    {
        OnEscapeKeyPressed();
    }

     public override void UpdateLanguage()
     {
         Transform tContainer = transform.Find("Adapte_S/Container");
         UILabel labNotEnoughInfo = tContainer.Find("Cell 2/NotEnoughInfo").GetComponent<UILabel>();
         if (null != labNotEnoughInfo && null != m_BulletInfo)
         {
             // The localized form puts the coloured name on its own line above the white message
             // from the language table.
             labNotEnoughInfo.text = colorExtra + m_BulletInfo.m_Name + "\n[FFFFFF]" + LanguageUtil.GetValue("Info_Bullet_NotEnough");
         }
         SetText(tContainer.Find("Title Anchor/TitleFrame/Title"), "Title_Bullet_NotEnough");
         SetText(tContainer.Find("Cell 3/BtnNoThanks/BtnIcon/BtnInfo"), "BT_NoThanks");
         SetText(tContainer.Find("Cell 4/BtnConfirm/BtnIcon/BtnInfo"), "BT_OK");
     }
}
