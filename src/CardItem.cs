/*
 * Base behaviour for goods and store cards. It finds the name label, icon, quality frame and name
 * frame, holds sprite-name tables indexed by quality, and picks icon variants by coin or diamond
 * amount. Awake calls the virtual Init before Start calls UpdateLanguage, so a subclass's widgets
 * are ready as soon as the card wakes. The static Game_* properties fetch the game's data holders
 * on first use and share them across all cards. The Set and Update virtuals do nothing here and
 * are overridden where a card needs them.
 */
using UnityEngine;
using Sniper.Util;

public class CardItem : MonoBehaviour
{

    /// <summary>
    /// These are the same sprite names as index 0 of the quality tables below.
    /// </summary>
    protected static string strQualityCoinName = "UI_weaponBG6";
    protected static string strQualityCoinBackName = "UI_weaponBG6_B";
    protected static string strQualityCoinNameFloor = "UI_stageBG2title";

    /// <summary>
    /// The quality tables run in parallel and hold five entries each, indexed by an item's quality.
    /// Callers that index without clamping need quality within 0..4.
    /// </summary>
    protected static string[] strQualityName = { "UI_weaponBG6", "UI_weaponBG1", "UI_weaponBG2", "UI_weaponBG3", "UI_weaponBG4" };
    protected static string[] strQualityBackName = { "UI_weaponBG6_B", "UI_weaponBG1_B", "UI_weaponBG2_B", "UI_weaponBG3_B", "UI_weaponBG4_B" };
    protected static string[] strQualityTabName = { "BT_tab6", "BT_tab1", "BT_tab2", "BT_tab3", "BT_tab4" };
    protected static string[] strQualityNameFloor = { "UI_stageBG2title", "UI_stageBG1title", "UI_stageBG2title", "UI_stageBG3title", "UI_stageBG4title" };
    protected static string[] strArsenalGradeFloor = { "ICON_weaponLevel2", "ICON_weaponLevel1", "ICON_weaponLevel2", "ICON_weaponLevel3", "ICON_weaponLevel4" };
    protected static TextColorUtil.TextColorType[] textColorArsenalGradeNum = {
                                                                                     TextColorUtil.TextColorType.Grade_2Blue,
                                                                                     TextColorUtil.TextColorType.Grade_1Green,
                                                                                     TextColorUtil.TextColorType.Grade_2Blue,
                                                                                     TextColorUtil.TextColorType.Grade_3Orange,
                                                                                     TextColorUtil.TextColorType.Grade_4Yellow };
    /// <summary>
    /// Six icon variants per currency, chosen by amount in GetStrGoldName and GetStrDiamondName.
    /// </summary>
    static string[] strGoldName = new string[] { "JinBi4_1", "JinBi4_2", "JinBi4_3", "JinBi4_4", "JinBi4_5", "JinBi4_6" };
    static string[] strDiamondName = new string[] { "ChaoPiao2_1", "ChaoPiao2_2", "ChaoPiao2_3", "ChaoPiao2_4", "ChaoPiao2_5", "ChaoPiao2_6" };

    public static string GetStrGoldName(long num)
    {
        int index = 0;
        // Bounds are inclusive: 1000 gives index 0, 1001 gives index 1, and 250001 or more gives
        // index 5. Zero or negative amounts fall into index 0.
        if (num <= 1000)
            index = 0;
        else if (num <= 10000)
            index = 1;
        else if (num <= 50000)
            index = 2;
        else if (num <= 100000)
            index = 3;
        else if (num <= 250000)
            index = 4;
        else 
            index = 5;
        
        return strGoldName[index];
    }

    public static string GetStrDiamondName(long num)
    {
        int index = 0;
        // Same scheme with smaller bounds: 500 gives index 1, 501 gives index 2, and anything over
        // 7500 gives index 5.
        if (num <= 100)
            index = 0;
        else if (num <= 500)
            index = 1;
        else if (num <= 1200)
            index = 2;
        else if (num <= 2500)
            index = 3;
        else if (num <= 7500)
            index = 4;
        else
            index = 5;

        return strDiamondName[index];
    }

    protected UILabel labName;
    protected UILabel labGoodsNum;
    protected UISprite sprNameFloor;
    protected UISprite sprGoodsIcon;
    protected UISprite sprQualityFloor;

    /// <summary>
    /// Lazy static cache shared by every card. Once set, it is not refreshed from GameData again; a
    /// null result is fetched again on the next access.
    /// </summary>
    private static PlayerData playerData;
    protected static PlayerData Game_PlayerData
    {
        get
        {
            if (playerData == null)
            {
                playerData = GameData.Instance().PlayerData;
            }
            return playerData;
        }
    }
    private static PlayerAssetData playerAssetData;
    protected static PlayerAssetData Game_PlayerAssetData
    {
        get
        {
            if (playerAssetData == null)
            {
                playerAssetData = GameData.Instance().PlayerAssetData;
            }
            return playerAssetData;
        }
    }
    private static PlayerComData playerComData;
    protected static PlayerComData Game_PlayerComData 
    {
        get
        {
            if (playerComData == null)
            {
                playerComData = GameData.Instance().PlayerComData;
            }
            return playerComData;
        }
    }
    private static InteractData interactData;
    protected static InteractData Game_InteractData
    {
        get
        {
            if (interactData == null)
            {
                interactData = GameData.Instance().InteractData;
            }
            return interactData;
        }
    }
    private static ConfigFileDataMgr configFileMgr;
    protected static ConfigFileDataMgr Game_ConfigFileMgr
    {
        get
        {
            if (configFileMgr == null)
            {
                configFileMgr = GameData.Instance().ConfigFileMgr;
            }
            return configFileMgr;
        }
    }
    private static NetData netData;
    protected static NetData Game_NetData
    {
        get 
        {
            if (netData == null)
            {
                netData = GameData.Instance().NetData;
            }
            return netData;
        }
    }
    private static SettingData settingData;
    protected static SettingData Game_SettingData
    {
        get
        {
            if (settingData == null)
            {
                settingData = GameData.Instance().SettingData;
            }
            return settingData;
        }
    }
    private static OfflineData offlineData;
    protected static OfflineData Game_OfflineData
    {
        get
        {
            if (offlineData == null)
            {
                offlineData = GameData.Instance().OfflineData;
            }
            return offlineData;
        }
    }
    /// <summary>
    /// Unlike the other caches, this one comes from SniperNetWork.Instance rather than GameData.
    /// </summary>
    private static NetMgr netMgr;
    protected static NetMgr m_NetMgr
    {
        get
        {
            if (netMgr == null)
            {
                netMgr = SniperNetWork.Instance.NetMgr;
            }
            return netMgr;
        }
    }

    void Awake()
    {
        // Runs the subclass's Init, so an active card can be filled with Set calls right after it
        // is instantiated, before its Start.
        Init();
    }

    void Start()
    {
        UpdateLanguage();
    }

    protected virtual void Init()
    {
        // The base layout expects these widgets directly under the card; CardCommon looks under
        // its first child instead.
        labName = transform.Find("NameFloor/Name").GetComponent<UILabel>();
        sprNameFloor = transform.Find("NameFloor").GetComponent<UISprite>();
        sprGoodsIcon = transform.Find("GoodsIcon").GetComponent<UISprite>();
        sprQualityFloor = transform.Find("QualityFloor").GetComponent<UISprite>();
        Transform tGoodsNum = transform.Find("GoodsNum");
        if (null != tGoodsNum)
        {
            labGoodsNum = tGoodsNum.GetComponent<UILabel>();
        }
    }

    public virtual void UpdateVal()
    {

    }

    public virtual void UpdateNotify()
    {

    }

    public virtual void UpdateLanguage()
    {
    }

    /// <summary>
    /// Puts the localized value of textKey on tInfo's UILabel. A null transform, an empty key or a
    /// transform without a UILabel does nothing.
    /// </summary>
    protected void SetText(Transform tInfo, string textKey)
    {
        if (null == tInfo || string.IsNullOrEmpty(textKey))
        {
            return;
        }
        UILabel uiLabel = tInfo.gameObject.GetComponent<UILabel>();
        if (null != uiLabel)
        {
            uiLabel.text = LanguageUtil.GetValue(textKey);
        }
    }

    // coin
    public virtual void SetStoreCoinID(Sniper.FileType.ConfigItem.StoreCoinCfgItem storeCoinInfo)
    {
    }

    public virtual void SetStoreGemID(Sniper.FileType.ConfigItem.StoreGemCfgItem storeGemInfo)
    {
    }

    public virtual void SetStoreBulletID(Sniper.FileType.ConfigItem.StoreBulletCfgItem storeBulletInfo)
    {
    }

    public virtual void SetStoreSpecialOfferID(Sniper.FileType.UserItem.StoreSpecialOfferItem user_StoreSpecialOfferInfo)
    {
    }

    // store box
    public virtual void SetStoreBoxID(Sniper.FileType.UserItem.StoreSpecialOfferItem user_StoreBoxInfo)
    {

    }

}
