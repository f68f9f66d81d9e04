/*
 * Shows the wind strength and a direction arrow, then the equipped bullet's antiwind value and the
 * wind left after it. OnEnable runs a one-time Init, subscribes to equipped-weapon changes and
 * reads the current bullet; OnDisable unsubscribes. SetWindState turns the arrow and, depending on
 * the mode, calls SetWindTween, which shows the raw wind and schedules SetBulletInfo by Invoke.
 * SetBulletInfo may reveal the bullet panel and then calls SetFinalWindVal, which shows the
 * reduced wind. currentWindVal and m_BulletInfo carry the state between these delayed steps.
 */
using UnityEngine;
using Sniper.FileType.ConfigItem;

public class WindState : MonoBehaviour
{
    /// <summary>
    /// NormalRefresh redraws only when the value changes, NoRefresh redraws without animation, and
    /// ForceRefresh always redraws with animation.
    /// </summary>
    public enum RefreshTweenMode
    {
        NormalRefresh,
        NoRefresh,
        ForceRefresh,
    }

    private UILabel labWindVal;
    private UISprite sprWindDir;
    private UISprite sprProperties;
    private UILabel labAntiwind;
    private Transform tWind;
    private Transform tBulletInfo;
    private Transform tAnchorTopL;

    private BulletCfgItem m_BulletInfo;
    private Vector2 currentWindDir = Vector2.zero;
    private float finalWindVal;
    private float currentWindVal = 0;
    /// <summary>
    /// Start offset for the arrow's slide-in, measured along the arrow's own right axis.
    /// </summary>
    private float windDirTweenRange = -75f;
    private Vector3 localPosWindDir = new Vector3(0f, 27f, 0f);

    private bool isInit = false;
    /// <summary>
    /// False until the first OnChangeEquippedId after enabling. That first call only caches the
    /// bullet data; later changes while enabled rerun SetBulletInfo.
    /// </summary>
    private bool isSetBulletInfo = false;

    private GameStateMgr Game_GameStateMgr
    {
        get
        {
            return GameData.Instance().GameStateManager;
        }
    }

    private ConfigFileDataMgr Game_ConfigFileMgr
    {
        get
        {
            return GameData.Instance().ConfigFileMgr;
        }
    }

    private void OnEnable()
    {
        Init();
        Game_GameStateMgr.RegisterOnChangeEquippedIdListener(OnChangeEquippedId);
        isSetBulletInfo = false;
        OnChangeEquippedId();
    }

    private void OnDisable()
    {
        Game_GameStateMgr.UnRegisterOnChangeEquippedIdListener(OnChangeEquippedId);
    }

    /// <summary>
    /// Runs once. Both the wind panel and the bullet panel stay hidden until SetWindTween shows
    /// them.
    /// </summary>
    public void Init()
    {
        if (true == isInit)
        {
            return;
        }

        isInit = true;

        Transform tContainer = null;
        tContainer = transform.Find("Wind");
        tWind = tContainer;
        labWindVal = tContainer.Find("WindVal").GetComponent<UILabel>();
        sprWindDir = tContainer.Find("WindDir").GetComponent<UISprite>();

        tContainer = transform.Find("BulletInfo");
        tBulletInfo = tContainer;
        sprProperties = tContainer.Find("Properties").GetComponent<UISprite>();
        labAntiwind = tContainer.Find("Antiwind").GetComponent<UILabel>();

        // The parent's local x is used in SetWindTween to place the start point of the wind
        // panel's slide-in.
        tAnchorTopL = transform.parent;

        NGUITools.SetActive(tWind.gameObject, false);
        NGUITools.SetActive(tBulletInfo.gameObject, false);
    }

    public void SetWindState(float windVal, Vector2 windDir, RefreshTweenMode refreshTweenMode = RefreshTweenMode.NormalRefresh)
    {
        // Wind below 0.01 resets the arrow to unflipped and unrotated.
        if (windVal < 0.01f)
        {
            sprWindDir.flip = UISprite.Flip.Nothing;
            sprWindDir.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            // Builds a signed angle: the angle to +x lies between 0 and 180 and is negated when
            // the direction points below the x axis. For example, (0,-1) gives -90 and (-1,0)
            // gives 180.
            float degreeX = Vector2.Angle(new Vector2(1.0f, 0f), windDir);
            degreeX = Vector2.Angle(new Vector2(0f, 1.0f), windDir) > 90f ? -degreeX : degreeX;
            // 0.017453292 is pi/180, so this is the cosine in radians. A negative cosine means the
            // wind points left, so the sprite is flipped and turned by 180 more degrees to stay
            // upright: 180 becomes 360.
            if (Mathf.Cos(0.017453292f * degreeX) < 0f)
            {
                sprWindDir.flip = UISprite.Flip.Horizontally;
                sprWindDir.transform.localEulerAngles = new Vector3(0f, 0f, 180f + degreeX);
            }
            else
            {
                sprWindDir.flip = UISprite.Flip.Nothing;
                sprWindDir.transform.localEulerAngles = new Vector3(0f, 0f, degreeX);
            }

        }

        switch (refreshTweenMode)
        {
            case RefreshTweenMode.NormalRefresh:
                // The tween runs only on a change larger than 0.01, and it animates only when the
                // new wind is above 0.01. currentWindVal is assigned first because SetWindTween
                // reads it.
                if (Mathf.Abs(currentWindVal - windVal) > 0.01f)
                {
                    currentWindVal = windVal;
                    SetWindTween(windVal > 0.01f ? true : false);
                }
                currentWindVal = windVal;
                currentWindDir = windDir;
                break;
            case RefreshTweenMode.NoRefresh:
                currentWindVal = windVal;
                currentWindDir = windDir;
                // SetWindTween still runs, so the labels are redrawn, just without animation.
                SetWindTween(false);
                break;
            case RefreshTweenMode.ForceRefresh:
                currentWindVal = windVal;
                currentWindDir = windDir;
                SetWindTween(true);
                break;
        }
    }

    private void SetWindTween(bool isTween = true)
    {
        BubbleCellPosition windDirBubbleInfo = sprWindDir.gameObject.GetComponent<BubbleCellPosition>();

        float windVal = Mathf.Abs(currentWindVal);

        // The raw wind is shown in white with one decimal, for example 3.46 shows "3.5".
        labWindVal.text = string.Format("{0:0.0}", windVal);
        Sniper.Util.TextColorUtil.SetTextColor(labWindVal, Sniper.Util.TextColorUtil.TextColorType.White);
        // The slide-in starts 75 units back along the arrow's right axis. The sign flips when the
        // sprite is flipped (Flip.Nothing is 0), so the arrow always enters from behind its
        // heading.
        windDirBubbleInfo.from = localPosWindDir + windDirTweenRange * sprWindDir.transform.right * ((int)sprWindDir.flip == 0 ? 1 : -1);
        windDirBubbleInfo.to = localPosWindDir;

        BubbleCellPosition tWindBubbleInfo = tWind.gameObject.GetComponent<BubbleCellPosition>();
        if (null != tAnchorTopL)
        {
            Vector3 v = tWindBubbleInfo.from;
            // Cancels the anchor's and this object's local x, so the wind panel slides in from x 0
            // of the anchor's parent space when neither is scaled.
            v.x = -(tAnchorTopL.localPosition.x + transform.localPosition.x);
            tWindBubbleInfo.from = v;
        }

        BubbleTools.SetActive(tWind.gameObject, true, isTween);
        BubbleTools.SetActive(sprWindDir.gameObject, true, isTween);
        BubbleTools.SetActive(tBulletInfo.gameObject, false, false);
        // Invoke finds SetBulletInfo by its string name, so renaming that method breaks this call
        // without an error. The 0.9 s delay applies only to the animated path.
        Invoke("SetBulletInfo", isTween ? 0.9f : 0.0f);
    }

    private void SetBulletInfo()
    {
        // With no wind, or with no bullet cached, the bullet panel stays hidden and the raw wind
        // stays shown.
        if (Mathf.Abs(currentWindVal) <= 0.001f)
        {
            return;
        }

        if (m_BulletInfo == null)
        {
            return;
        }

        if (m_BulletInfo.m_Antiwind <= 0.001f)
        {
            // A bullet without antiwind skips its panel and shows the final value at once, in
            // white and without a tween.
            BubbleTools.SetActive(tBulletInfo.gameObject, false, false);
            SetFinalWindVal();
        }
        else
        {
            BubbleTools.SetActive(tBulletInfo.gameObject, true, true);
            Invoke("SetFinalWindVal", 0.2f);
        }
    }

    private void SetFinalWindVal()
    {
        float windVal = Mathf.Abs(currentWindVal);
        // m_Antiwind is stored in hundredths and the result is clamped at 0. With m_Antiwind 150,
        // a wind of 3.2 becomes 1.7 and a wind of 1.0 becomes 0.
        finalWindVal = (windVal - m_BulletInfo.m_Antiwind * 0.01f) < 0f ? 0f : windVal - m_BulletInfo.m_Antiwind * 0.01f;

        labWindVal.text = string.Format("{0:0.0}", finalWindVal);
        Sniper.Util.TextColorUtil.SetTextColor(labWindVal, m_BulletInfo.m_Antiwind > 0.001f ? Sniper.Util.TextColorUtil.TextColorType.Green : Sniper.Util.TextColorUtil.TextColorType.White);
        BubbleTools.SetActive(labWindVal.gameObject, true, m_BulletInfo.m_Antiwind > 0.001f ? true : false);
    }

    private void OnChangeEquippedId()
    {
        // Same bullet id as the cached one returns early, so repeated events do not restart the
        // reveal.
        BulletCfgItem curBulletInfo = Game_ConfigFileMgr.BulletCfg[Game_GameStateMgr.m_iEquippedWeapon.m_Bullet.m_Id];

        if (null != m_BulletInfo && m_BulletInfo.m_Id == curBulletInfo.m_Id)
        {
            return;
        }
        m_BulletInfo = curBulletInfo;

        if (null != sprProperties)
        {
            sprProperties.spriteName = Game_ConfigFileMgr.PictureCfg[m_BulletInfo.m_QualityPId].m_Name;
        }

        if (null != labAntiwind)
        {
            // Shown as a reduction in display units: an m_Antiwind of 150 gives "-1.5".
            labAntiwind.text = "-" + (m_BulletInfo.m_Antiwind * 0.01f).ToString("0.0");
        }

        if (true == isSetBulletInfo)
        {
            SetBulletInfo();
        }
        isSetBulletInfo = true;
    }
}
