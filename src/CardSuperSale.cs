/*
 * Shows one promotion or gift package as a sale card in one of three layouts (a single item with a
 * 3D weapon preview, a multi-item promotion with a countdown, or a multi-item art banner), and
 * turns clicks on its purchase and close buttons into callbacks. Callers set the appear area first
 * and then pass a promotion to SetSuperSale. SetSuperSale looks up the package config, picks the
 * layout, activates only that subtree, and fills it through the matching Set method. Each Set
 * method first lazily binds its widgets through a one-time Init method. The price, discount and
 * particle fields are shared by all three layouts and point at whichever layout was bound last. A
 * static index list, shared by every card, spreads the promotion backgrounds across the cards that
 * are visible together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sniper;

public class CardSuperSale : CardItem
{
    #region Define

    /// <summary>
    /// Store always yields the multiple-promotion layout. Dlg takes the layout from the package
    /// config's UI type.
    /// </summary>
    public enum AppearArea
    {
        Store = 0,
        Dlg   = 1
    }

    #endregion

    #region Attribute

    // single pic.
    Transform tSingle;
    // Multiple pics - promotion
    Transform tMultiplePm;
    // Multiple pics - art
    Transform tMultipleArt;

    UILabel labCostMoneyNum;
    UILabel labOriginCostMoneyNum;
    UILabel labOffNum;
    GameObject gSalePartical;

    #region Single 

    UITexture texFloorSale_Single;
    UILabel labGoodsName_Single;

    WeaponDisplaySingle weaponDisplaySingle;
    /// <summary>
    /// X-axis tilt applied to the gun preview only. Bullet and part previews keep their default
    /// orientation.
    /// </summary>
    Vector3 gun_originEulerAngles = new Vector3(-23.3f, 0f, 0f);

    // 摄像机 - 将UIWeapon的图片添加到场景中
    CameraTargetTexture cameraTargetTexture;
    UITexture targetTexture;

    WeaponInfo weaponInfo_Gun;
    WeaponInfo weaponInfo_Bullet;
    WeaponInfo weaponInfo_Part;

    #endregion

    #region Multiple - promotion

    UITexture texFloorSale_MultiplePm;
    UITexture texFloorSaleTitle_MultiplePm;
    UILabel labRemainingTime;
    UILabel labTitlePId;
    UILabel labTipDes;
    UILabel labSuperSaleRefreshIn;
    List<CardCommon> listCardCommon;

    /// <summary>
    /// Prepended to dollar prices, so 4.9 is shown as "$ 4.90".
    /// </summary>
    static string strCostPrefix = "$ ";

    /// <summary>
    /// -1 means this card has not yet drawn a background from strMultiplePmFloorSale. Once drawn,
    /// the index is kept for later SetSuperSale calls.
    /// </summary>
    int multiplePmFloorSaleIndex = -1;
    static string strMultiplePmSaleTitle = "super_value__tex";
    static string[] strMultiplePmFloorSale
    = new string[] { 
        "shangdiantemai_01__tex",
        "shangdiantemai_02__tex",
        "shangdiantemai_03__tex" 
        };
    /// <summary>
    /// Static, so it is shared by every card. It holds the background indexes currently claimed,
    /// which lets cards shown side by side get different floor textures.
    /// </summary>
    static List<int> list_MultiplePmFloorSaleIndex;

    /// <summary>
    /// Starts at -1 so the first positive countdown value always differs and is written to the
    /// label.
    /// </summary>
    long lastRemainingTime = -1;

    #endregion

    #region Multiple - Art

    UITexture texFloorSale_MultipleArt;

    #endregion

    /// <summary>
    /// One-time guards that keep each layout's Find lookups and click registrations from being
    /// repeated when SetSuperSale is called again.
    /// </summary>
    bool isInitSingle       = false;
    bool isInitMultiplePm   = false;
    bool isInitMultipleArt  = false;

    // 活动剩余时间显示是否重置为 --:--:--
    bool isOnFinish = false;

    public Sniper.FileType.UserItem.PromotionItem m_PromotionItem;
    Sniper.FileType.ConfigItem.GiftPkgCfgItem m_GiftPkgCfgItem;

    AppearArea APPEAR_AREA = AppearArea.Store;
    State.GiftPkgUIType GIFTPKG_UI_TYPE = State.GiftPkgUIType.only_single;

    public Action<CardSuperSale, State.ConsumeResult> onPurchase;
    public Action onCross;
    public Action<CardSuperSale> onFinish;

    #endregion

    #region Func

    void LateUpdate()
    {
        // The countdown exists only in the multiple-promotion layout. labRemainingTime is bound
        // only by InitMultiplePm.
        if (GIFTPKG_UI_TYPE == State.GiftPkgUIType.only_multiple_pm)
        {
            if (m_PromotionItem != null)
            {
                // Integer division truncates to whole seconds. An end time 10,500 ms ahead gives
                // 10. Anything under 1,000 ms ahead gives 0, so the finish branch fires up to a
                // second before the real end.
                long remainingTime = (m_PromotionItem.m_EndTime - TimeUtil.CurrentTimeMills_Server()) / 1000;
                if (remainingTime > 0)
                {
                    // The label is rewritten only when the whole-second value changes, not on
                    // every frame.
                    if (lastRemainingTime != remainingTime)
                    {
                        lastRemainingTime = remainingTime;
                        labRemainingTime.text = TimeUtil.GetTimeString_hms(lastRemainingTime);
                    }
                }
                else if (!isOnFinish)
                {
                    isOnFinish = true;
                    labRemainingTime.text = "--:--:--";
                    if (onFinish != null)
                    {
                        onFinish(this);
                    }
                }
            }
        }
    }

    void OnDisable()
    {
        if (null != weaponDisplaySingle) 
        {
            weaponDisplaySingle.CloseWeaponDisplay();
        }

        // Releases this card's background index from the shared list so another card can draw it.
        if (multiplePmFloorSaleIndex >= 0)
        {
            list_MultiplePmFloorSaleIndex.Remove(multiplePmFloorSaleIndex);
        }
    }

    /// <summary>
    /// Caches the three layout roots under "Container". SetSuperSale dereferences all three, so
    /// this must have run before it is called.
    /// </summary>
    protected override void Init()
    {
        Transform tContainer = this.transform.Find("Container");

        tSingle         = tContainer.Find("Single");
        tMultiplePm     = tContainer.Find("MultiplePm");
        tMultipleArt    = tContainer.Find("MultipleArt");
    }

    /// <summary>
    /// The zero-second wait pushes the work at least one frame after the Set method that started
    /// the coroutine. The particle is then hidden for the delay and re-shown only if the card is
    /// still active.
    /// </summary>
    IEnumerator IE_SetParticle(float delay)
    {
        yield return new WaitForSeconds(0f);
        if (null != gSalePartical)
        {
            NGUITools.SetActive(gSalePartical.gameObject, false);
        }
        yield return new WaitForSeconds(delay);

        switch (GIFTPKG_UI_TYPE)
        {
            case State.GiftPkgUIType.only_single:
            {
                if (NGUITools.GetActive(this.gameObject) && null != gSalePartical)
                {
                    NGUITools.SetActive(gSalePartical.gameObject, true);
                    // Places the particle's render queue relative to the layout's own floor widget
                    // so it draws in the right order against the NGUI panels. The
                    // multiple-promotion layout uses its title widget instead.
                    UiUtil.SetRenderQueue(tSingle.Find("FloorSale").GetComponent<UIWidget>(), gSalePartical.GetComponent<ParticleSystem>());
                }
            }
            break;
            case State.GiftPkgUIType.only_multiple_pm:
            {
                if (NGUITools.GetActive(this.gameObject) && null != gSalePartical)
                {
                    NGUITools.SetActive(gSalePartical.gameObject, true);
                    UiUtil.SetRenderQueue(tMultiplePm.Find("FloorSaleTitle").GetComponent<UIWidget>(), gSalePartical.GetComponent<ParticleSystem>());
                }
            }
            break;
            case State.GiftPkgUIType.only_multiple_art:
            {
                if (NGUITools.GetActive(this.gameObject) && null != gSalePartical)
                {
                    NGUITools.SetActive(gSalePartical.gameObject, true);
                    UiUtil.SetRenderQueue(tMultipleArt.Find("FloorSale").GetComponent<UIWidget>(), gSalePartical.GetComponent<ParticleSystem>());
                }
            }
            break;
        }
    }

    public void FadeOut()
    {
        if (null != gSalePartical)
        {
            NGUITools.SetActive(gSalePartical, false);
        }
    }

    /// <summary>
    /// Uses the first child of GridCardCommon as a template and clones it twice, giving three
    /// reward cards that Reposition then lays out. Each call appends to listCardCommon, and
    /// InitMultiplePm calls it only once behind its flag.
    /// </summary>
    public void InitGenerateCells()
    {
        Transform tContainer = this.transform.Find("Container");
        tMultiplePm = tContainer.Find("MultiplePm");
        UIGrid tGridCardPm = tMultiplePm.Find("GridCardCommon").GetComponent<UIGrid>();

        GameObject goItem = tGridCardPm.transform.GetChild(0).gameObject;
        if (listCardCommon == null)
        {
            listCardCommon = new List<CardCommon>();
        }
        listCardCommon.Add(goItem.GetComponent<CardCommon>());

        for (int i = 1; i < 3; ++i)
        {
            GameObject goNew = UnityEngine.Object.Instantiate(goItem) as GameObject;
            goNew.name = "CardCommon " + i;
            // Clones inherit the template's parent, and their local transform is reset so the
            // grid, not the copy, controls placement.
            goNew.transform.SetParent(goItem.transform.parent);
            goNew.transform.localPosition = Vector3.zero;
            goNew.transform.localEulerAngles = Vector3.zero;
            goNew.transform.localScale = Vector3.one;
            listCardCommon.Add(goNew.GetComponent<CardCommon>());
        }

        tGridCardPm.Reposition();
    }

    // Cross info.
    public void InitCrossInfo(Transform tContainer)
    {
        Transform tTempContainer = tContainer;
        UIStoreSuperSale tUIStoreSuperSale = null;
        do
        {
            tUIStoreSuperSale = tTempContainer.gameObject.GetComponent<UIStoreSuperSale>();
            if (null != tUIStoreSuperSale)
            {
                break;
            }

            tTempContainer = tTempContainer.parent;
        } while (null != tTempContainer);

        if (null != tUIStoreSuperSale)
        {
            Transform tBtnCross = tContainer.Find("BtnCross");
            if (null != tBtnCross)
            {
                NGUITools.SetActive(tBtnCross.gameObject, false);
            }
        }
    }

    void InitSingle()
    {
        if (isInitSingle)
        {
            return;
        }
        isInitSingle = true;

        // Hides the close button when the card is hosted inside the store super-sale panel.
        InitCrossInfo(tSingle);

        // labOffNum, labCostMoneyNum and labOriginCostMoneyNum are shared with the other layouts.
        // Binding them here repoints them at the single layout.
        labOffNum = tSingle.Find("Off/OffNum").GetComponent<UILabel>();

        texFloorSale_Single     = tSingle.Find("FloorSale").GetComponent<UITexture>();
        labGoodsName_Single     = tSingle.Find("GoodsName").GetComponent<UILabel>();
        cameraTargetTexture     = tSingle.Find("CameraTargetTexture").GetComponent<CameraTargetTexture>();
        targetTexture           = tSingle.Find("CameraTargetTexture/TargetTexture").GetComponent<UITexture>();
        weaponInfo_Gun          = tSingle.Find("WeaponInfos/WeaponInfo_Gun").GetComponent<WeaponInfo>();
        weaponInfo_Bullet       = tSingle.Find("WeaponInfos/WeaponInfo_Bullet").GetComponent<WeaponInfo>();
        weaponInfo_Part         = tSingle.Find("WeaponInfos/WeaponInfo_Part").GetComponent<WeaponInfo>();
        labCostMoneyNum         = tSingle.Find("BtnPurchase/BtnIcon/BtnInfo").GetComponent<UILabel>();
        labOriginCostMoneyNum   = tSingle.Find("OriginCost/MoneyNum").GetComponent<UILabel>();

        ButtonBase.SetClickEvent(tSingle.Find("BtnPurchase"),   OnClickPurchase,    ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tSingle.Find("BtnCross"),      OnClickCross,       ButtonBase.TweenType.TweenScale);
    }

    void InitMultiplePm()
    {
        if (isInitMultiplePm)
        {
            return;
        }
        isInitMultiplePm = true;

        InitCrossInfo(tMultiplePm);
        // Creates the three reward cards before SetMultiplePm fills them.
        InitGenerateCells();

        texFloorSale_MultiplePm = tMultiplePm.Find("FloorSale").GetComponent<UITexture>();
        labRemainingTime = tMultiplePm.Find("InfoTime/lab_RemainingTime").GetComponent<UILabel>();
        labCostMoneyNum = tMultiplePm.Find("BtnPurchase/BtnIcon/BtnInfo").GetComponent<UILabel>();
        texFloorSaleTitle_MultiplePm = tMultiplePm.Find("FloorSaleTitle").GetComponent<UITexture>();
        labOriginCostMoneyNum = tMultiplePm.Find("BtnPurchase/BtnIcon/OriginCost/MoneyNum").GetComponent<UILabel>();
        labTitlePId = tMultiplePm.Find("TitlePId").GetComponent<UILabel>();
        labTipDes = tMultiplePm.Find("TipDes").GetComponent<UILabel>();
        labSuperSaleRefreshIn = tMultiplePm.Find("InfoTime/lab_Remaining").GetComponent<UILabel>();
        labOffNum = tMultiplePm.Find("Off/OffNum").GetComponent<UILabel>();
        // In this layout the particle is a fixed child of the title. The other layouts load their
        // particle from a config prefab instead.
        gSalePartical = tMultiplePm.Find("FloorSaleTitle/TitleParticle").gameObject;

        ButtonBase.SetClickEvent(tMultiplePm.Find("BtnPurchase"), OnClickPurchase, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tMultiplePm.Find("BtnCross"), OnClickCross, ButtonBase.TweenType.TweenScale);
    }

    void InitMultipleArt()
    {
        if (isInitMultipleArt)
        {
            return;
        }
        isInitMultipleArt = true;

        InitCrossInfo(tMultipleArt);

        // Repoints the shared discount and price labels at the art layout.
        labOffNum = tMultipleArt.Find("Off/OffNum").GetComponent<UILabel>();

        texFloorSale_MultipleArt = tMultipleArt.Find("FloorSale").GetComponent<UITexture>();
        labCostMoneyNum = tMultipleArt.Find("BtnPurchase/BtnIcon/BtnInfo").GetComponent<UILabel>();
        labOriginCostMoneyNum = tMultipleArt.Find("OriginCost/MoneyNum").GetComponent<UILabel>();

        ButtonBase.SetClickEvent(tMultipleArt.Find("BtnPurchase"), OnClickPurchase, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tMultipleArt.Find("BtnCross"), OnClickCross, ButtonBase.TweenType.TweenScale);
    }
    
    public void SetSuperSaleAppearArea(AppearArea appearArea)
    {
        APPEAR_AREA = appearArea;
    }

    /// <summary>
    /// A null promotion is ignored, and the card keeps showing whatever it showed before.
    /// </summary>
    public void SetSuperSale(Sniper.FileType.UserItem.PromotionItem promotionItem)
    {
        if (promotionItem == null)
        {
            return;
        }

        m_PromotionItem = promotionItem;
        isOnFinish = false;
        // The package config is keyed by the promotion's id. Every Set method below reads from
        // m_GiftPkgCfgItem.
        m_GiftPkgCfgItem = Game_ConfigFileMgr.GiftPkgCfg[m_PromotionItem.m_Id];
        
        if (AppearArea.Store == APPEAR_AREA)
        {
            GIFTPKG_UI_TYPE = State.GiftPkgUIType.only_multiple_pm;
        }
        else if (AppearArea.Dlg == APPEAR_AREA)
        {
            // In a dialog the config's integer UI type is cast directly. A value matching none of
            // the three layouts hides all subtrees and fills none.
            GIFTPKG_UI_TYPE = (State.GiftPkgUIType)m_GiftPkgCfgItem.m_UIType;
        }

        // Exactly one layout subtree is active when the type matches one of the three, so the
        // shared widget fields point at the visible one.
        NGUITools.SetActive(tSingle.gameObject, State.GiftPkgUIType.only_single == GIFTPKG_UI_TYPE);
        NGUITools.SetActive(tMultiplePm.gameObject, State.GiftPkgUIType.only_multiple_pm == GIFTPKG_UI_TYPE);
        NGUITools.SetActive(tMultipleArt.gameObject, State.GiftPkgUIType.only_multiple_art == GIFTPKG_UI_TYPE);

        switch (GIFTPKG_UI_TYPE)
        {
            case State.GiftPkgUIType.only_single:
                SetSingle();
                break;
            case State.GiftPkgUIType.only_multiple_pm:
                SetMultiplePm();
                break;
            case State.GiftPkgUIType.only_multiple_art:
                SetMultipleArt();
                break;
        }
    }

    void SetSingle()
    {
        InitSingle();

        // The config's picture id maps to a picture config entry whose name is the texture asset
        // to load.
        texFloorSale_Single.mainTexture = AssetsFileDataMgr.LoadTex(Game_ConfigFileMgr.PictureCfg[m_GiftPkgCfgItem.m_PicId].m_Name);
        // The discount id is shown as its raw number text.
        labOffNum.text = "" + m_GiftPkgCfgItem.m_DiscountDesId;
        switch ((Item.ItemType)m_GiftPkgCfgItem.m_CostItem.m_Type)
        {
            // 价格类型是硬通
            case Item.ItemType.Currency:
            break;
            
            // 价格类型是美元
            case Item.ItemType.Dollar:
            Sniper.FileType.ConfigItem.DollarCfgItem dollarCfgItem = Game_ConfigFileMgr.DollarCfg[m_GiftPkgCfgItem.m_CostItem.m_Id];
            // "{0:0.00}" forces two decimals, so a store price of 2 is shown as "$ 2.00". The
            // original cost is shown the same way for comparison.
            labCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", dollarCfgItem.m_UISku);
            labOriginCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", m_GiftPkgCfgItem.m_OriginalCost);
            break;
        }
        // All three info panels are hidden first, and only the one matching the reward type is
        // re-shown.
        NGUITools.SetActive(weaponInfo_Gun.gameObject, false);
        NGUITools.SetActive(weaponInfo_Bullet.gameObject, false);
        NGUITools.SetActive(weaponInfo_Part.gameObject, false);

        // Only the first reward decides the info panel, the item name and the 3D preview.
        switch ((Item.ItemType)m_GiftPkgCfgItem.m_RewardsList[0].m_Type)
        {
            case Item.ItemType.Gun:
            {
                NGUITools.SetActive(weaponInfo_Gun.gameObject, true);
                weaponInfo_Gun.SetGunInfo(m_GiftPkgCfgItem.m_RewardsList[0].m_Id, false);

                Sniper.FileType.ConfigItem.GunCfgItem _gunCfgItem = Game_ConfigFileMgr.GunCfg[m_GiftPkgCfgItem.m_RewardsList[0].m_Id];
                labGoodsName_Single.text = _gunCfgItem.m_Name;
                // The gun preview spins in place (Self_Tween) and is tilted by
                // gun_originEulerAngles. Bullets and parts use Sport_Add_Rotate.
                weaponDisplaySingle = UISceneMgr.Instance.m_uiWeaponDisplay.SetGunDisplay(_gunCfgItem, SportTrail.SportMode.Self_Tween);

                weaponDisplaySingle.SetOriginEulerAngles(gun_originEulerAngles);
            }
            break;
            case Item.ItemType.Bullet:
            {
                NGUITools.SetActive(weaponInfo_Bullet.gameObject, true);
                weaponInfo_Bullet.SetBulletInfo(m_GiftPkgCfgItem.m_RewardsList[0].m_Id, false);

                Sniper.FileType.ConfigItem.BulletCfgItem _bulletCfgItem = Game_ConfigFileMgr.BulletCfg[m_GiftPkgCfgItem.m_RewardsList[0].m_Id];
                labGoodsName_Single.text = _bulletCfgItem.m_Name;
                weaponDisplaySingle = UISceneMgr.Instance.m_uiWeaponDisplay.SetBulletDisplay(_bulletCfgItem, SportTrail.SportMode.Sport_Add_Rotate);
            }
            break;
            case Item.ItemType.Sight:
            case Item.ItemType.SupportPlate:
            case Item.ItemType.Handle:
            case Item.ItemType.Muzzle:
            {
                NGUITools.SetActive(weaponInfo_Part.gameObject, true);
                weaponInfo_Part.SetPartInfo(m_GiftPkgCfgItem.m_RewardsList[0].m_Id, false);

                Sniper.FileType.ConfigItem.PartCfgItem _partCfgItem = Game_ConfigFileMgr.PartCfg[m_GiftPkgCfgItem.m_RewardsList[0].m_Id];
                labGoodsName_Single.text = _partCfgItem.m_Name;
                weaponDisplaySingle = UISceneMgr.Instance.m_uiWeaponDisplay.SetPartDisplay(_partCfgItem, SportTrail.SportMode.Sport_Add_Rotate);
            }
            break;
        }

        // 将UIWeapon的图片添加到场景中
        cameraTargetTexture.SetCamera(weaponDisplaySingle.camWeapon);
        // The preview camera renders into a RenderTexture, and that texture is shown as a flat UI
        // texture inside the card.
        targetTexture.mainTexture = cameraTargetTexture.m_RenerTexture;
        targetTexture.transform.localScale = Vector3.one;

        // Small globular cluster special effect.
        if (m_GiftPkgCfgItem.m_SaleParticleName != "nil" && !string.IsNullOrEmpty(m_GiftPkgCfgItem.m_SaleParticleName))
        {
            GameObject goSaleParticle_Single = AssetsFileDataMgr.LoadPfb(m_GiftPkgCfgItem.m_SaleParticleName);
            if (null != goSaleParticle_Single)
            {
                // The prefab is parented to the layout root with an identity local transform. Its
                // first child is the particle object that IE_SetParticle shows and hides.
                goSaleParticle_Single.transform.SetParent(tSingle);
                goSaleParticle_Single.transform.localPosition = Vector3.zero;
                goSaleParticle_Single.transform.localEulerAngles = Vector3.zero;
                goSaleParticle_Single.transform.localScale = Vector3.one;
                gSalePartical = goSaleParticle_Single.transform.GetChild(0).gameObject;
            }
        }
        StartCoroutine(IE_SetParticle(0.4f));
    }

    void SetMultiplePm()
    {
        InitMultiplePm();

        // Draws a background index from the shared pool only the first time. Later calls reuse the
        // index already held.
        multiplePmFloorSaleIndex = (multiplePmFloorSaleIndex < 0) ? GetMultiplePmFloorSaleIndex() : multiplePmFloorSaleIndex;
        
        texFloorSale_MultiplePm.mainTexture = AssetsFileDataMgr.LoadTex(strMultiplePmFloorSale[multiplePmFloorSaleIndex]);
        texFloorSaleTitle_MultiplePm.mainTexture = AssetsFileDataMgr.LoadTex(strMultiplePmSaleTitle);

        LanguageUtil.SetText(labTitlePId, m_GiftPkgCfgItem.m_TitlePId);
        LanguageUtil.SetText(labTipDes, m_GiftPkgCfgItem.m_TipDesId);
        LanguageUtil.SetText(labSuperSaleRefreshIn, "Info_Store_SuperSale_Refresh_In");

        // Fills at most as many cards as there are both rewards and cards. With five rewards and
        // three cards, only the first three rewards are shown.
        for (int i = 0; i < m_GiftPkgCfgItem.m_RewardsList.Count && i < listCardCommon.Count; ++i)
        {
            listCardCommon[i].SetComItem(m_GiftPkgCfgItem.m_RewardsList[i]);
        }

        labOffNum.text = "" + m_GiftPkgCfgItem.m_DiscountDesId;
        switch ((Item.ItemType)m_GiftPkgCfgItem.m_CostItem.m_Type)
        {
            // 价格类型是硬通
            case Item.ItemType.Currency:
            break;
            // 价格类型是美元
            case Item.ItemType.Dollar:
            Sniper.FileType.ConfigItem.DollarCfgItem dollarCfgItem = Game_ConfigFileMgr.DollarCfg[m_GiftPkgCfgItem.m_CostItem.m_Id];
            // Unlike the single and art layouts, a missing dollar config leaves the price labels
            // untouched here.
            if(dollarCfgItem != null)
            {
                labCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", dollarCfgItem.m_UISku);
                labOriginCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", m_GiftPkgCfgItem.m_OriginalCost);
            }
            break;
        }
        // gSalePartical here is the title particle bound in InitMultiplePm.
        StartCoroutine(IE_SetParticle(0.4f));

    }

    void SetMultipleArt()
    {
        InitMultipleArt();

        // Uses the same picture-config lookup as the single layout but shows no 3D preview.
        texFloorSale_MultipleArt.mainTexture = AssetsFileDataMgr.LoadTex(Game_ConfigFileMgr.PictureCfg[m_GiftPkgCfgItem.m_PicId].m_Name);

        labOffNum.text = "" + m_GiftPkgCfgItem.m_DiscountDesId;
        switch ((Item.ItemType)m_GiftPkgCfgItem.m_CostItem.m_Type)
        {
            // 价格类型是硬通
            case Item.ItemType.Currency:
            break;
            // 价格类型是美元
            case Item.ItemType.Dollar:
            Sniper.FileType.ConfigItem.DollarCfgItem dollarCfgItem = Game_ConfigFileMgr.DollarCfg[m_GiftPkgCfgItem.m_CostItem.m_Id];
            labCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", dollarCfgItem.m_UISku);
            labOriginCostMoneyNum.text = strCostPrefix + string.Format("{0:0.00}", m_GiftPkgCfgItem.m_OriginalCost);
            break;
        }

        // Small globular cluster special effect.
        if (m_GiftPkgCfgItem.m_SaleParticleName != "nil" && !string.IsNullOrEmpty(m_GiftPkgCfgItem.m_SaleParticleName))
        {
            GameObject goSaleParticle_MultipleArt = AssetsFileDataMgr.LoadPfb(m_GiftPkgCfgItem.m_SaleParticleName);
            if (null != goSaleParticle_MultipleArt)
            {
                goSaleParticle_MultipleArt.transform.SetParent(tMultipleArt);
                goSaleParticle_MultipleArt.transform.localPosition = Vector3.zero;
                goSaleParticle_MultipleArt.transform.localEulerAngles = Vector3.zero;
                goSaleParticle_MultipleArt.transform.localScale = Vector3.one;
                gSalePartical = goSaleParticle_MultipleArt.transform.GetChild(0).gameObject;
            }
        }
        StartCoroutine(IE_SetParticle(0.4f));
    }

    void OnClickPurchase(ButtonBase button)
    {
        // Starts as Error, which is kept for any cost type or currency id not matched below.
        State.ConsumeResult result = State.ConsumeResult.Error;

        // Dollar purchases are marked OK with no balance check, since real-money payment is
        // handled after the buy request.
        if (m_GiftPkgCfgItem.m_CostItem.m_Type == (int)Item.ItemType.Dollar)
        {
            result = State.ConsumeResult.OK;
        }
        else if (m_GiftPkgCfgItem.m_CostItem.m_Type == (int)Item.ItemType.Currency)
        {
            // Diamond.
            if (m_GiftPkgCfgItem.m_CostItem.m_Id == 1)
            {
                if (Game_PlayerData.gem >= m_GiftPkgCfgItem.m_CostItem.m_Num)
                {
                    result = State.ConsumeResult.OK;
                }
                else
                {
                    result = State.ConsumeResult.ShortageDiamond;
                }
            }
            // Gold.
            else if(m_GiftPkgCfgItem.m_CostItem.m_Id == 0)
            {
                if (Game_PlayerData.coin >= m_GiftPkgCfgItem.m_CostItem.m_Num)
                {
                    result = State.ConsumeResult.OK;
                }
                else
                {
                    result = State.ConsumeResult.ShortageGold;
                }
            }
            else
            {
                result = State.ConsumeResult.Error;
            }
        }
        else
        {
            result = State.ConsumeResult.Error;
        }

        switch (result)
        {
            case State.ConsumeResult.OK:
            {
                // Requests exactly one unit of the promotion, identified by its type and id.
                Sniper.Mgr.DealMgr.PrepareBuyItemRequest(m_PromotionItem.m_Type, m_PromotionItem.m_Id, 1);
            }
            break;

            case State.ConsumeResult.ShortageDiamond:
            case State.ConsumeResult.ShortageGold:
            {
                Debug.Log(result.ToString());
                // The shortage type is stored before the panel opens. The panel is opened only
                // when it is not already present, so repeated clicks don't stack it.
                UICurrencyNotEnough.SetInfo(result, State.PayReasone.pay_reason_none);
                if (!UIMgr.Instance.IsPanelExist(UIMgr.UIPanelType.UICurrencyNotEnough))
                {
                    UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UICurrencyNotEnough, UIMgr.UIPanelMode.SubPanel_NoCache);
                }
            }
            break;

            case State.ConsumeResult.Error:
            {
                Debug.LogError("CardSuperSale OnClickPurchase error !!!");
            }
            break;
        }

        // onPurchase receives every outcome, shortages and errors included, not just successful
        // requests.
        if (onPurchase != null)
        {
            onPurchase(this, result);
        }
    }

    /// <summary>
    /// Forwards the close button click to onCross. Nothing happens when no listener is set.
    /// </summary>
    void OnClickCross(ButtonBase button)
    {
        if (null != onCross)
        {
            onCross();
        }
    }

    /// <summary>
    /// When all count indexes are already claimed, returns a random one without recording it, so
    /// cards may repeat. Otherwise it draws randomly until it hits an unclaimed index and records
    /// it. With claimed {0, 2} and count 3, draws repeat until 1 comes up.
    /// </summary>
    public static int GetMultiplePmFloorSaleIndex(int count = 3)
    {
        if (list_MultiplePmFloorSaleIndex == null)
        {
            list_MultiplePmFloorSaleIndex = new List<int>();
        }

        if (list_MultiplePmFloorSaleIndex.Count == count)
        {
            return UnityEngine.Random.Range(0, count);
        }

        int index = -1;
        int i = 0;
        while (true)
        {
            index = UnityEngine.Random.Range(0, count);
            if (!list_MultiplePmFloorSaleIndex.Contains(index))
            {
                list_MultiplePmFloorSaleIndex.Add(index);
                break;
            }

            // Caps the loop at about a thousand draws. If the cap is reached, the last draw is
            // returned even though it is already claimed, and it is not recorded.
            if (i++ >= 1000)
            {
                break;
            }
        }

        return index;
    }

    #endregion
}
