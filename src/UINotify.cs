/*
 * Shows the game's global, short-lived UI notices: crate reward popups, a bullet info popup,
 * flying gold or gem particles with collect sounds, an exit-game hint, currency shortage messages,
 * a mission-complete banner and pointer text boxes. The panel is reached through a lazily created
 * singleton, which finds its templates in the child hierarchy during Init. Crate popups, currency
 * particles and text boxes are pooled, each in a pair of in-use and usable lists, and templates
 * are cloned only when the usable list is empty. A screen-wide press callback registered through
 * UIMgr dismisses every notice whose lock is clear, and short timed locks stop a just-shown notice
 * from being dismissed at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sniper.FileType.ConfigItem;
using Sniper.FileType.UserItem;
using static Item;
using Sniper.Audio;

/// <summary>
/// ui提示，用于一些为全局提示
/// </summary>
public class UINotify : PanelBase
{
    #region CrateReward
    
    /// <summary>
    /// Chooses where EnableCrateReward gets the box config: the first two types look it up by the
    /// player's arena tier, and ComCrate uses the item passed in.
    /// </summary>
    public enum CrateRewardType
    {
        FreeCrate, //免费box
        AccWinCrate, //积累box
        ComCrate, //配置box
    }

    /// <summary>
    /// AnchorPoint keeps the popup as a child of the target. SetPos places it on the target, then
    /// moves it under Container/Adapte_S while keeping its world position.
    /// </summary>
    public enum CrateRewardAdapteMode
    {
        AnchorPoint, // 锚点模式
        SetPos,		//	位置调整 parent的位置一定要在中心！
    }

    private CrateRewardInfo pfbCrateRewardInfo;
    /// <summary>
    /// True for 0.3 s after a crate popup is shown. While it is set, new popups are refused and
    /// screen presses don't recycle the open ones.
    /// </summary>
    private bool lockCrateReward = false;

    /// <summary>
    /// Popups currently on screen. Recycled ones move to the usable list and are parked under the
    /// first child of this panel.
    /// </summary>
    private List<CrateRewardInfo> list_Using_CrateRewardInfo;
	private List<CrateRewardInfo> list_Usable_CrateRewardInfo;
	#endregion

    #region BulletAntiwind
    private BulletAntiwindInfo pfbBulletAntiwindInfo;
    /// <summary>
    /// The single bullet popup, created on first use and reused for every later call.
    /// </summary>
    private BulletAntiwindInfo bulletAntiwindInfo;
    /// <summary>
    /// Starts true, so a screen press never touches bulletAntiwindInfo before EnableBulletAntiwind
    /// has created it. It is cleared 0.2 s after each show and set again when a press hides the
    /// popup.
    /// </summary>
    private bool lockBulletAntiwind = true;
    #endregion

    #region CurrencyParticle
    public Transform m_TOriginCurrenryParticle {
        set {
            tOriginCurrenryParticle = value;
        }
        get {
            return tOriginCurrenryParticle;
        }
    }
    private Transform tOriginCurrenryParticle;

    // gold particle
    private GoldParticleSc pfbGoldParticleSc;
    /// <summary>
    /// Gold emitters, split into in-use and reusable. The diamond lists below work the same way for
    /// gems.
    /// </summary>
    private List<GoldParticleSc> list_Using_GoldParticleSc;
    private List<GoldParticleSc> list_Usable_GoldParticleSc;
    // diamond particle
    private GoldParticleSc pfbDiamondParticleSc;
    private List<GoldParticleSc> list_Using_DiamondParticleSc;
    private List<GoldParticleSc> list_Usable_DiamondParticleSc;
    #endregion

    #region ExitGame
    private GameObject gExitGame;
    /// <summary>
    /// Seconds the exit-game hint stays up before DisableExitGame runs through Invoke.
    /// </summary>
    private float stayTimeExitGame = 2f;
    private bool isShowingExitGame = false;
    #endregion

    #region consume result
    private GameObject gConsumeResult;
    #endregion

    #region MissionComplete
    private MissionComplete missionComplete;
    /// <summary>
    /// Seconds of unscaled time the mission banner stays visible.
    /// </summary>
    private float stayTimeMissionComplete = 2f;
    private bool isShowingMissionComplete = false;
    #endregion

    #region TextPoint
    /// <summary>
    /// Set for 0.2 s after a text box is shown, which blocks both new text boxes and
    /// press-to-dismiss.
    /// </summary>
    private bool lockTextPoint = false;

    // textPoint 
    private TextPoint pfbTextPoint;
    private List<TextPoint> list_Using_TextPoint;
    private List<TextPoint> list_Usable_TextPoint;
    #endregion

    /// <summary>
    /// Assigned in Init and cleared in OnDestroy.
    /// </summary>
    private static UINotify instance;
    public static UINotify Instance
    {
        get
        {
            if (null == instance)
            {
                // First access enables the panel through UIMgr and runs Init right away, so
                // callers can use the notifier before the panel has been opened anywhere else.
                UIMgr.Instance.DoEnablePanel(UIMgr.UIPanelType.UINotify, false);
                instance = UIMgr.Instance.GetPanelObj(UIMgr.UIPanelType.UINotify).GetComponent<PanelBase>() as UINotify;
                instance.ManualInit();
            }
            return instance;
        }
    }

    /// <summary>
    /// Clears the singleton so the next access rebuilds it, and removes the press callback when
    /// UIMgr still exists.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        if (null != UIMgr.Instance)
            UIMgr.Instance.Do_OnAllPress(OnClickScreen, false);
    }

    /// <summary>
    /// Runs only once because of isInit. The pool lists are created before InitNotifyInfo because
    /// that call registers OnClickScreen, which walks the lists.
    /// </summary>
    protected override void Init()
    {
        if (isInit)
            return;
        isInit = true;

        list_Using_CrateRewardInfo = new List<CrateRewardInfo>();
        list_Usable_CrateRewardInfo = new List<CrateRewardInfo>();
        list_Using_GoldParticleSc = new List<GoldParticleSc>();
        list_Usable_GoldParticleSc = new List<GoldParticleSc>();
        list_Using_DiamondParticleSc = new List<GoldParticleSc>();
        list_Usable_DiamondParticleSc = new List<GoldParticleSc>();
        list_Using_TextPoint = new List<TextPoint>();
        list_Usable_TextPoint = new List<TextPoint>();

        this.InitNotifyInfo();
        instance = this;
    }

    private void InitNotifyInfo()
    {
        // The first child holds the hidden templates. Recycled crate popups and new currency
        // emitters are also parked there.
        Transform tTopPart = transform.GetChild(0);
        pfbCrateRewardInfo = tTopPart.Find("CrateRewardInfo").GetComponent<CrateRewardInfo>();
        pfbBulletAntiwindInfo = tTopPart.Find("BulletAntiwindInfo").GetComponent<BulletAntiwindInfo>();

        pfbGoldParticleSc = tTopPart.Find("effect_gold").GetComponent<GoldParticleSc>();
        pfbDiamondParticleSc = tTopPart.Find("effect_diamond").GetComponent<GoldParticleSc>();
        
        Transform tPart = transform.Find("Container/Adapte_S/Anchor_Bottom");
        gExitGame = tPart.Find("ExitGame").gameObject;

        tPart = transform.Find("Container/Adapte_S/Anchor_Top");
        missionComplete = tPart.Find("MissionComplete").GetComponent<MissionComplete>();

        tPart = transform.Find("Container/Adapte_S/Anchor_Center");
        gConsumeResult = tPart.Find("ConsumeResult").gameObject;
        pfbTextPoint = tPart.Find("TextPoint").GetComponent<TextPoint>();

        if (null != UIMgr.Instance)
            UIMgr.Instance.Do_OnAllPress(OnClickScreen, true);
    }

    /// <summary>
    /// UIMgr calls this for every press. isPress is ignored, so both press and release reach here,
    /// and each kind of notice is dismissed only while its lock is clear.
    /// </summary>
    void OnClickScreen(GameObject selectedObject, bool isPress)
    {
        // click screen to recycle crate reward
        if (!lockCrateReward)
        {
            // Walking backwards lets RemoveAt run inside the loop. Each popup is hidden and
            // dropped from the in-use list now, then moved to the usable list and reparented 0.1 s
            // later.
            for (int i = list_Using_CrateRewardInfo.Count - 1; i >= 0; i--)
            {
                StartCoroutine(this.DelayRecycleCrateRewardInfo(0.1f, list_Using_CrateRewardInfo[i]));
                BubbleTools.SetActive(list_Using_CrateRewardInfo[i].gameObject, false, false, false);
                list_Using_CrateRewardInfo.RemoveAt(i);
            }
        }

        // click screen to recycle "bullet antiwind"
        if (!lockBulletAntiwind)
        {
            if (bulletAntiwindInfo.gameObject.activeInHierarchy)
            {
                BubbleTools.SetActive(bulletAntiwindInfo.gameObject, false, true, false);
            }
            lockBulletAntiwind = true;
        }

        // click screen to hide "exit game"
        if (isShowingExitGame)
        {
            // The pending timed hide is cancelled so that DisableExitGame doesn't run a second
            // time.
            CancelInvoke("DisableExitGame");
            this.DisableExitGame();
        }

        // click screen to recycle "textpoint"
        if (!lockTextPoint)
        {
            // Text boxes go back to the pool at once with no delay, and are then hidden and
            // removed from the in-use list.
            for (int i = list_Using_TextPoint.Count - 1; i >= 0; i--)
            {
                this.DelayRecycleTextPoint(list_Using_TextPoint[i]);
                list_Using_TextPoint[i].HideTextPoint();
                list_Using_TextPoint.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// ManualInit
    /// </summary>
    public void ManualInit()
    {
        Init();
    }

    IEnumerator UnlockCrateReward(float delay)
    {
        yield return new WaitForSeconds(delay);
        lockCrateReward = false;
    }

    IEnumerator DelayRecycleCrateRewardInfo(float delay, CrateRewardInfo crateRewardInfo)
    {
        yield return new WaitForSeconds(delay);
        RecycleCrateRewardInfo(crateRewardInfo);
    }

    /// <summary>
    /// Moves a popup from in-use to usable, skipping duplicates, and parks it under the first
    /// child. A null popup is ignored.
    /// </summary>
    void RecycleCrateRewardInfo(CrateRewardInfo crateRewardInfo)
    {
        if (null != crateRewardInfo)
        {
            list_Using_CrateRewardInfo.Remove(crateRewardInfo);
            if (!list_Usable_CrateRewardInfo.Contains(crateRewardInfo))
                list_Usable_CrateRewardInfo.Add(crateRewardInfo);

            crateRewardInfo.transform.SetParent(transform.GetChild(0));
        }
    }

    /// <summary>
    /// Takes the oldest usable popup, or clones the template and runs its Init. Either way the
    /// result is registered as in use, and a fresh clone has no parent until EnableCrateReward sets
    /// one.
    /// </summary>
    CrateRewardInfo FindCrateRewardInfo()
    {
        CrateRewardInfo crateRewardInfo = null;
        if (list_Usable_CrateRewardInfo.Count > 0)
        {
            crateRewardInfo = list_Usable_CrateRewardInfo[0];
            list_Usable_CrateRewardInfo.RemoveAt(0);
        }
        else { 
            crateRewardInfo = Instantiate(pfbCrateRewardInfo) as CrateRewardInfo;
            crateRewardInfo.Init();
        }

        if (!list_Using_CrateRewardInfo.Contains(crateRewardInfo))
            list_Using_CrateRewardInfo.Add(crateRewardInfo);

        return crateRewardInfo;
    }

    /// <summary>
    /// if exist return true,else return false
    /// </summary>
    bool IsCrateRewardExist(Transform tTarget)
    {
        // Only the target's first child is checked. A null target or a target with no children
        // reports false.
        if (null == tTarget)
            return false;
        
        if (tTarget.childCount == 0)
            return false;

        CrateRewardInfo tempCrateRewardInfo = tTarget.GetChild(0).gameObject.GetComponent<CrateRewardInfo>();
        if (null != tempCrateRewardInfo)
            return true;
        
        return false;
    }

    /// <summary>
    /// Shows a crate popup on tTarget unless the lock is set or the target's first child is already
    /// a popup. The 0.3 s lock set at the end keeps OnClickScreen from dismissing the popup right
    /// after it appears.
    /// </summary>
    public void EnableCrateReward(CrateRewardType crateRewardType,Transform tTarget, BoxCfgItem boxCfgItem = null, CrateRewardAdapteMode crateRewardAdapteMode = CrateRewardAdapteMode.AnchorPoint)
    {
        if (lockCrateReward)
            return;

        if (IsCrateRewardExist(tTarget))
            return;

        CrateRewardInfo crateRewardInfo = FindCrateRewardInfo();

        switch (crateRewardType)
        {
            case CrateRewardType.FreeCrate:
                // The free and accumulated-win configs are indexed by the player's arena tier, and
                // boxCfgItem is ignored for these two types.
                crateRewardInfo.SetCrateRewardInfo((BoxCfgItem)Game_ConfigFileMgr.FreeBoxCfg.IndexOfTier(Game_PlayerComData.ArenaTier));
                break;
            case CrateRewardType.AccWinCrate:
                crateRewardInfo.SetCrateRewardInfo((BoxCfgItem)Game_ConfigFileMgr.AccWinBoxCfg.IndexOfTier(Game_PlayerComData.ArenaTier));
                break;
            case CrateRewardType.ComCrate:
                // boxCfgItem is passed on as given, including its null default.
                crateRewardInfo.SetCrateRewardInfo(boxCfgItem);
                break;
            default:
                break;
        }

        // Parenting with worldPositionStays false and zeroing the local transform puts the popup
        // exactly on the target.
        crateRewardInfo.transform.SetParent(tTarget, false);
        crateRewardInfo.transform.localPosition = Vector3.zero;
        crateRewardInfo.transform.localEulerAngles = Vector3.zero;
        crateRewardInfo.transform.localScale = Vector3.one;
        if (crateRewardAdapteMode == CrateRewardAdapteMode.SetPos)
        {
            // This SetParent keeps the world position, so the popup stays where the target is but
            // now belongs to Adapte_S.
            crateRewardInfo.transform.SetParent(transform.Find("Container/Adapte_S"));
        }
        BubbleTools.SetActive(crateRewardInfo.gameObject, true, true, false);

        lockCrateReward = true;
        StartCoroutine(UnlockCrateReward(0.3f));
    }

    IEnumerator UnlockBulletAntiwind(float delay)
    {
        yield return new WaitForSeconds(delay);
        lockBulletAntiwind = false;
    }

    /// <summary>
    /// Does nothing when either argument is null. Unlike crate popups there is no check for an
    /// existing popup: the single instance is moved to the new target and refilled.
    /// </summary>
    public void EnableBulletAntiwind(BulletCfgItem bulletInfo, Transform tTarget)
    {
        if (null == bulletInfo || null == tTarget)
            return;

        if (null == bulletAntiwindInfo)
        {
            bulletAntiwindInfo = Instantiate(pfbBulletAntiwindInfo) as BulletAntiwindInfo;
            bulletAntiwindInfo.Init();
        }

        bulletAntiwindInfo.SetBulletInfo(bulletInfo);

        bulletAntiwindInfo.transform.SetParent(tTarget);
        bulletAntiwindInfo.transform.localPosition = Vector3.zero;
        bulletAntiwindInfo.transform.localEulerAngles = Vector3.zero;
        bulletAntiwindInfo.transform.localScale = Vector3.one;

        BubbleTools.SetActive(bulletAntiwindInfo.gameObject, true, true, false);

        // Locked for 0.2 s, after which a screen press can hide the popup.
        lockBulletAntiwind = true;
        StartCoroutine(UnlockBulletAntiwind(0.2f));
    }


    IEnumerator DelayRecycleCurrencyParticleSc(float delay,
        ItemId.Currency itemId_Currency, GoldParticleSc goldParticleSc)
    {
        yield return new WaitForSeconds(delay);
        RecycleCurrencyParticleSc(itemId_Currency, goldParticleSc);
    }

    /// <summary>
    /// Deactivates the emitter and moves it to a usable list. Gold goes to the gold lists, and any
    /// other currency goes to the diamond lists.
    /// </summary>
    void RecycleCurrencyParticleSc(ItemId.Currency itemId_Currency, GoldParticleSc goldParticleSc)
    {
        if (null != goldParticleSc)
        {
            if (goldParticleSc.gameObject.activeInHierarchy)
                NGUITools.SetActive(goldParticleSc.gameObject, false);

            if (itemId_Currency == ItemId.Currency.Gold)
            {
                list_Using_GoldParticleSc.Remove(goldParticleSc);
                if (!list_Usable_GoldParticleSc.Contains(goldParticleSc))
                    list_Usable_GoldParticleSc.Add(goldParticleSc);
            }
            else
            {
                list_Using_DiamondParticleSc.Remove(goldParticleSc);
                if (!list_Usable_DiamondParticleSc.Contains(goldParticleSc))
                    list_Usable_DiamondParticleSc.Add(goldParticleSc);
            }
        }
    }

    /// <summary>
    /// Returns null for currencies other than Gold and Gem, which makes EnableCurrenryParticle
    /// stop. New clones are parked under the first child with an identity local transform.
    /// </summary>
    GoldParticleSc FindGoldParticleSc(ItemId.Currency itemId_Currency)
    {
        GoldParticleSc goldParticleSc = null;
        if (itemId_Currency == ItemId.Currency.Gold)
        {
            if (list_Usable_GoldParticleSc.Count > 0)
            {
                goldParticleSc = list_Usable_GoldParticleSc[0];
                list_Usable_GoldParticleSc.RemoveAt(0);
            }
            else
            {
                goldParticleSc = Instantiate(pfbGoldParticleSc) as GoldParticleSc;
                goldParticleSc.transform.SetParent(transform.GetChild(0));
                goldParticleSc.transform.localScale = Vector3.one;
                goldParticleSc.transform.localEulerAngles = Vector3.zero;
                goldParticleSc.transform.localPosition = Vector3.zero;
            }

            list_Using_GoldParticleSc.Add(goldParticleSc);
        }
        else if (itemId_Currency == ItemId.Currency.Gem) {
            if (list_Usable_DiamondParticleSc.Count > 0)
            {
                goldParticleSc = list_Usable_DiamondParticleSc[0];
                list_Usable_DiamondParticleSc.RemoveAt(0);
            }
            else
            {
                goldParticleSc = Instantiate(pfbDiamondParticleSc) as GoldParticleSc;
                goldParticleSc.transform.SetParent(transform.GetChild(0));
                goldParticleSc.transform.localScale = Vector3.one;
                goldParticleSc.transform.localEulerAngles = Vector3.zero;
                goldParticleSc.transform.localPosition = Vector3.zero;
            }

            list_Using_DiamondParticleSc.Add(goldParticleSc);
        }

        return goldParticleSc;
    }

    /// <summary>
    /// 货币粒子显示
    /// </summary>
    public void EnableCurrenryParticle(ItemId.Currency itemId_Currency, long currencyNum, Transform tOrigin, Transform tTarget)
    {
        // Both transforms are required because their world distance drives the fly and fade
        // timings.
        if (null == tOrigin || null == tTarget) {
            Debug.Log("tOrigin or tTartget is null !!!");
            return;
        }
        

        // The grade is the number of emitters, and for gold or gem each emitter gets 12 particles.
        // For example, 1500 gold gives grade 2, so there are two emitters of 12 particles each.
        // The do-while always takes at least one emitter.
        int multipleOfNum = ParticleGradeOfNum(itemId_Currency, currencyNum);
        List<GoldParticleSc> list_ParticleSc = new List<GoldParticleSc>();
        // For example, an origin and target 1 unit apart give a fly time of 0.66 s and an alpha
        // time of 0.075 s.
        float flyTime = CalculationFlyToTime(tOrigin, tTarget);
        float flyAlphaTime = CalculationAlphaTime(tOrigin, tTarget);

        int currentNum = 0;
        do
        {
            GoldParticleSc goldParticleSc = FindGoldParticleSc(itemId_Currency);
            if (null == goldParticleSc)
                return;

            if (!goldParticleSc.gameObject.activeInHierarchy)
                NGUITools.SetActive(goldParticleSc.gameObject, true);

            // Each emitter starts at the origin's world position and is given the target to fly
            // to.
            goldParticleSc.transform.position = tOrigin.TransformPoint(Vector3.zero);
            goldParticleSc.SetTargetTransform(tTarget);
            goldParticleSc.SetParticleInfo(multipleOfNum > 0 ? 12 : (int)currencyNum,0.6f + flyTime,0.6f,flyAlphaTime);
            list_ParticleSc.Add(goldParticleSc);
            currentNum++;
        }
        while (currentNum < multipleOfNum);

        // A coroutine starts the emitters one by one while the collect sound runs alongside. The
        // sound waits 1 s, then plays for the fly time plus 0.1 s per emitter; with a 0.66 s fly
        // time and two emitters, the sound loop stops at 1.86 s.
        StartCoroutine(this.PlayeCurrenryParticle(list_ParticleSc, itemId_Currency));

        StartCoroutine(PlaySoundCollect(itemId_Currency, 1f, (1f + flyTime + list_ParticleSc.Count * 0.1f)));
    }

    /// <summary>
    /// Plays one emitter every 0.12 s and recycles each one 3 s after it starts. time begins at the
    /// interval, so the first emitter plays on the first frame.
    /// </summary>
    IEnumerator PlayeCurrenryParticle(List<GoldParticleSc> list_ParticleSc, ItemId.Currency itemId_Currency)
    {
        float intervalTime = 0.12f;
        float time = intervalTime;
        int currentIndex = 0;
        int _count = list_ParticleSc.Count;
        while (currentIndex < _count)
        {
            time += Time.deltaTime;
            if (time > intervalTime)
            {
                time = 0f;
                list_ParticleSc[currentIndex].Play();
                StartCoroutine(this.DelayRecycleCurrencyParticleSc(3f, itemId_Currency, list_ParticleSc[currentIndex]));
                currentIndex++;
            }
            // A zero-second wait resumes on a later frame, so the interval is checked once per
            // frame.
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// 计算数量翻倍
    /// </summary>
    public int ParticleGradeOfNum(ItemId.Currency itemId_Currency, long currencyNum)
    {
        // Maps an amount to between 1 and 5 emitters. For gold, up to 400 gives 1, up to 2000
        // gives 2, below 10000 gives 3, below 50000 gives 4, and anything larger gives 5. Other
        // currencies give 0.
        if (itemId_Currency == ItemId.Currency.Gold)
        {
            if (currencyNum <= 12)
                return 1;
            else if (currencyNum <= 400)
                return 1;
            else if (currencyNum <= 2000)
                return 2;
            else if (currencyNum < 10000)
                return 3;
            else if (currencyNum < 50000)
                return 4;
            else
                return 5;
        }
        else if (itemId_Currency == ItemId.Currency.Gem)
        {
            // Gem thresholds are lower: up to 100 gives 1, up to 500 gives 2, up to 1200 gives 3,
            // up to 10000 gives 4, and anything larger gives 5.
            if (currencyNum <= 12)
                return 1;
            else if (currencyNum <= 100)
                return 1;
            else if (currencyNum <= 500)
                return 2;
            else if (currencyNum <= 1200)
                return 3;
            else if (currencyNum <= 10000)
                return 4;
            else
                return 5;
        }

        return 0;
    }
    // assume min distance is 0, max is 2
    public float CalculationFlyToTime(Transform tOrigin, Transform tTarget)
    {
        float _distance = Vector3.Distance(tOrigin.position, tTarget.position);
        // InverseLerp clamps the distance to the range 0–2 and scales it to 0–1. The result
        // therefore runs from 0.36 s at distance 0 to 0.96 s at distance 2 or more; distance 1
        // gives 0.66 s.
        return Mathf.InverseLerp(0, 2, _distance) * 0.6f + 0.36f;
    }
    
    public float CalculationAlphaTime(Transform tOrigin, Transform tTarget)
    {
        float _distance = Vector3.Distance(tOrigin.position, tTarget.position);
        // Falls from 0.1 at distance 0 to 0.05 at distance 2 or more, so longer flights get a
        // smaller value.
        return 0.1f - Mathf.InverseLerp(0, 2, _distance) * 0.05f;

    }
    /// <summary>
    /// Created on the first collect sound and reused after that.
    /// </summary>
    Sound_Collect sound_Collect = null;
    /// <summary>
    /// Adds frame time until allTime is reached. After delayTime it plays the gold or gem collect
    /// sound whenever more than 0.16 s has passed since the last one, so a 1 s delay with an
    /// allTime of 1.86 s gives about five sounds.
    /// </summary>
    IEnumerator PlaySoundCollect(ItemId.Currency itemId_Currency,float delayTime, float allTime)
    {
        if (sound_Collect == null)
            sound_Collect = new Sound_Collect();
        float recordAllTime = 0f;
        float playTime = 0f;
        float intervalTime = 0.16f;
        while (recordAllTime < allTime)
        {
            recordAllTime += Time.deltaTime;
            if (recordAllTime > delayTime)
            {
                playTime += Time.deltaTime;
                if (playTime > intervalTime)
                {
                    if (itemId_Currency == ItemId.Currency.Gold)
                        sound_Collect.PlayCollectCoin();
                    else if (itemId_Currency == ItemId.Currency.Gem)
                        sound_Collect.PlayCollectDiamond();
                    playTime = 0f;
                }
            }
            yield return new WaitForSeconds(0f);
        }

    }

    /// <summary>
    /// 退出游戏 是否正在显示
    /// </summary>
    public bool IsShowingExitGame {
        get { return isShowingExitGame; }
    }

    /// <summary>
    /// 退出游戏提示
    /// </summary>
    public void EnableExitGame() {
        // Calls made while the hint is showing are ignored and don't restart the 2 s timer.
        if (!isShowingExitGame)
        {
            isShowingExitGame = true;
            BubbleTools.SetActive(gExitGame, true, true, false);

            // Invoke looks the method up by name, so renaming DisableExitGame means changing this
            // string and the CancelInvoke in OnClickScreen too.
            Invoke("DisableExitGame", this.stayTimeExitGame);
        }
    }

    void DisableExitGame() {
        isShowingExitGame = false;
        BubbleTools.SetActive(gExitGame, false, true, false);
    }

    /// <summary>
    /// Destroys the cloned message after the delay. Each clone has its own coroutine, so several
    /// messages can be on screen at once.
    /// </summary>
    IEnumerator DisableConsumeResult(GameObject gConsumeResult, float delay)
    {
        yield return new WaitForSeconds(delay);
		Destroy (gConsumeResult.gameObject);
	}

    /// <summary>
    /// 消耗货币提示
    /// </summary>
    public void EnableConsumeResult(State.ConsumeResult consumeResult)
    {
        // OK and Error show nothing. Both shortage cases clone the template under its own parent,
        // set the text key for the missing currency, show the clone and destroy it after 1 s.
        switch (consumeResult)
        {
            case State.ConsumeResult.OK:
                break;
            case State.ConsumeResult.ShortageGold:
			case State.ConsumeResult.ShortageDiamond:
				GameObject gObj = Instantiate(gConsumeResult) as GameObject;
				if (null != gObj)
				{
					gObj.transform.SetParent(gConsumeResult.transform.parent);
					gObj.transform.localScale = Vector3.one;
					SetText(gObj.transform.Find("Info"), (consumeResult == State.ConsumeResult.ShortageGold) ? "Info_Currency_NotEnough_Gold" : "Info_Currency_NotEnough_Diamond");
					BubbleTools.SetActive(gObj, true, true, false);
					StartCoroutine(DisableConsumeResult(gObj, 1f));
				}
				break;

            case State.ConsumeResult.Error:
                break;
        }
    }

    void DisableConsumeResult()
    {
    }

    /// <summary>
    /// Adds unscaled delta time, so the countdown follows real time whatever Time.timeScale is.
    /// </summary>
    IEnumerator IE_DisableMissionComplete(float delay) {
        float time = 0;
        while (time < delay)
        {
            time += Time.unscaledDeltaTime;
            yield return new WaitForSeconds(0f);
        }
        DisableMissionComplete();
    }

    /// <summary>
    /// 任务完成提示 是否正在显示
    /// </summary>
    public bool IsShowingMissionComplete {
        get { return isShowingMissionComplete; }
    }

    /// <summary>
    /// 任务完成提示
    /// </summary>
    public void EnableMissionComplete(AchStateItem achStateItem)
    {
        // Null items are ignored. Otherwise the banner is filled, shown, and hidden after
        // stayTimeMissionComplete.
        if (achStateItem == null)
            return;
        missionComplete.SetMissionInfo(achStateItem);
        missionComplete.ShowMissionComplete();

        isShowingMissionComplete = true;
        StartCoroutine(IE_DisableMissionComplete(stayTimeMissionComplete));
    }

    void DisableMissionComplete()
    {
        missionComplete.HideMissionComplete();
        isShowingMissionComplete = false;
    }


    IEnumerator UnlockTextPoint(float delay)
    {
        yield return new WaitForSeconds(delay);
        lockTextPoint = false;
    }

    IEnumerator IE_DelayRecycleTextPoint(float delay, TextPoint textPoint)
    {
        yield return new WaitForSeconds(delay);
        textPoint.transform.SetParent(pfbTextPoint.transform.parent);
        list_Usable_TextPoint.Add(textPoint);
    }

    /// <summary>
    /// Returns the text box to the pool at once: it is reparented under the template's parent and
    /// added to the usable list. It leaves the in-use list alone, so callers remove the box from it
    /// themselves.
    /// </summary>
    void DelayRecycleTextPoint(TextPoint textPoint)
    {
        if (null == textPoint)
            return;
        textPoint.transform.SetParent(pfbTextPoint.transform.parent);
        list_Usable_TextPoint.Add(textPoint);
    }

    /// <summary>
    /// Takes the oldest pooled text box, or clones the template next to it, and then marks the box
    /// as in use.
    /// </summary>
    TextPoint FindTextPoint()
    {
        TextPoint textPoint = null;
        if (list_Usable_TextPoint.Count > 0)
        {
            textPoint = list_Usable_TextPoint[0];
            list_Usable_TextPoint.RemoveAt(0);
        }
        else
        {
            textPoint = Instantiate(pfbTextPoint) as TextPoint;
            textPoint.transform.SetParent(pfbTextPoint.transform.parent);
            textPoint.transform.localScale = Vector3.one;
            textPoint.transform.localEulerAngles = Vector3.zero;
            textPoint.transform.localPosition = Vector3.zero;
        }

        list_Using_TextPoint.Add(textPoint);

        return textPoint;
    }

    /// <summary>
    /// 文字提示框
    /// </summary>
    /// <param name="strTextInfo">文本信息</param>
    /// <param name="tAnchor">显示锚点</param>
    public void EnableTextPoint(TextPoint.PointDir pointDir, string strTextInfo, Transform tAnchor)
    {
        // If the anchor's first child is already a text box, that box is hidden and pooled and the
        // call returns. A second call on the same anchor therefore toggles the box off.
        if (lockTextPoint)
            return;

        if (null == tAnchor)
            return;
        
        if (tAnchor.childCount >= 1)
        {
            if (null != tAnchor.GetChild(0).GetComponent<TextPoint>())
            {
                tAnchor.GetChild(0).GetComponent<TextPoint>().HideTextPoint();
                list_Using_TextPoint.Remove(tAnchor.GetChild(0).GetComponent<TextPoint>());
                DelayRecycleTextPoint(tAnchor.GetChild(0).GetComponent<TextPoint>());
                return;
            }
        }

        TextPoint textPoint = FindTextPoint();
        textPoint.transform.SetParent(tAnchor);
        textPoint.transform.localPosition = Vector3.zero;
        textPoint.transform.localEulerAngles = Vector3.zero;
        textPoint.transform.localScale = Vector3.one;

        // The anchor must carry a UIWidget, whose depth is the base for the text box's widget
        // depths.
        UiUtil.AccumulaterDepth(textPoint.transform, tAnchor.GetComponent<UIWidget>().depth, true);

        textPoint.SetTextInfo(pointDir, strTextInfo);
        textPoint.ShowTextPoint();

        // Locked for 0.2 s, so a press right after showing doesn't dismiss the box and a second
        // call can't toggle it straight off.
        lockTextPoint = true;
        StartCoroutine(UnlockTextPoint(0.2f));
    }
}
