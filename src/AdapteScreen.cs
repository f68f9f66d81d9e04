/*
 * Rescales the attached transform to fit the screen according to Adapte_Mode, comparing the
 * screen's width/height ratio with a 9:16 design ratio. Awake applies FullScreen, Horizontal and
 * SelfAdaption. ResetScale runs later, in Start, when ancestors' Awake scaling is already in
 * place; it gives this object a uniform scale equal to the smallest axis of the nearest
 * AdapteScreen or UIRoot ancestor. AdapteSelfRate exposes the same capped shrink factor that
 * SelfAdaption uses, computed once and kept for the process.
 */
using UnityEngine;

public class AdapteScreen : MonoBehaviour
{
    public enum AdapteMode
    {
        FullScreen = 1, //缩放充满
        Horizontal = 2, //横屏
        Vertical = 3,   //竖屏
        SelfAdaption = 4,   //自适应， 内容不会缩放超过自身
        ResetScale = 5,     //将scale属性重置为相同,（忽略后续需要缩放的内容）
        NoAdaption = 6,     //自行调整其他内容
    }

    public const int STANDARD_SCREEN_WIDTH = 720;
    public const int STANDARD_SCREEN_HEIGHT = 1280;

    public AdapteMode Adapte_Mode = AdapteMode.FullScreen;


    static float adapteSelfRate = -1;
    public static float AdapteSelfRate
    {
        get
        {
            if (adapteSelfRate <= 0)
            {
                float screenAspect = ((float)Screen.width) / Screen.height;
                float designAspect = STANDARD_SCREEN_WIDTH / ((float)STANDARD_SCREEN_HEIGHT);
                // Screens wider than 720:1280 get 1, so nothing grows; narrower screens get the
                // ratio, e.g. 1080x2400 gives 0.45 / 0.5625 = 0.8.
                adapteSelfRate = (screenAspect > designAspect) ? 1 : (screenAspect / designAspect);
            }
            return adapteSelfRate;
        }
    }

    private void Awake()
    {
        switch (Adapte_Mode)
        {
            case AdapteMode.FullScreen:
                this.AdapteFullScreen();
                break;
            case AdapteMode.Horizontal:
                this.AdapteHorizontal();
                break;
            case AdapteMode.SelfAdaption:
                this.AdapteSelfAdaption();
                break;
            case AdapteMode.ResetScale:
            case AdapteMode.NoAdaption:
                break;
        }
    }

    void Start()
    {
        if (Adapte_Mode == AdapteMode.ResetScale)
        {
            this.AdapteResetScale();
        }
    }

    void AdapteFullScreen()
    {
        float screenAspect = (Screen.width * 1.0f) / Screen.height;
        float designAspect = 9 * 1.0f / 16;
        // Only x is scaled, and the earlier scale is replaced rather than multiplied: 1080x1920
        // gives x = 1, and 1080x2400 gives x = 0.8.
        this.transform.localScale = new Vector3(screenAspect / designAspect, 1.0f, 1.0f);

    }

    void AdapteHorizontal()
    {
        float screenAspect = ((float)Screen.width) / Screen.height;
        float designAspect = 9 / ((float)16);
        Vector3 localScale = this.transform.localScale;
        float rate = screenAspect < designAspect ? (screenAspect / designAspect) : (designAspect / screenAspect);
        // Narrower than 9:16: x, y and z all shrink by screen/design (0.8 for 1080x2400). Wider:
        // only x stretches, by about 1.33 for 1440x1920, and y and z keep their values.
        if (screenAspect <= designAspect)
        {
            this.transform.localScale = new Vector3((screenAspect / designAspect) * localScale.x, rate * localScale.y, rate * localScale.z);
        }
        else
        {
            this.transform.localScale = new Vector3((screenAspect / designAspect) * localScale.x, 1f * localScale.y, 1f * localScale.z);
        }
    }

    void AdapteVertical()
    {

    }

    void AdapteSelfAdaption()
    {
        float screenAspect = ((float)Screen.width) / Screen.height;
        float designAspect = 9 / ((float)16);
        Vector3 localScale = this.transform.localScale;
        float rate = screenAspect > designAspect ? 1 : (screenAspect / designAspect);
        this.transform.localScale = new Vector3(rate * localScale.x, rate * localScale.y, rate * localScale.z);
    }

    void AdapteResetScale()
    {
        AdapteScreen adapteScreen = null;
        Transform curT = this.transform.parent;
        // Walks up from the parent until an object with AdapteScreen or UIRoot is found, or until
        // there are no ancestors left, leaving curT null.
        while (true)
        {
            adapteScreen = curT.GetComponent<AdapteScreen>();
            if (null != adapteScreen)
            {
                break;
            }
            else if (null != curT.GetComponent<UIRoot>())
            {
                break;
            }

            curT = curT.parent;
            if (null == curT)
            {
                break;
            }
        }

        if (null != curT && null != curT.parent)
        {
            Transform namePar = this.transform.parent;
            // Assigning parent keeps the world transform. Setting localScale while under the
            // UIRoot and then returning to the old parent therefore leaves a world scale of the
            // UIRoot's scale times minScaleV, cancelling the scaling of the ancestors in between.
            this.transform.parent = Object.FindObjectOfType<UIRoot>().transform;
            Vector3 scaleV = curT.localScale;
            float minScaleV = Mathf.Min(new float[] { scaleV.x, scaleV.y, scaleV.z });

            this.transform.localScale = minScaleV * Vector3.one;
            this.transform.parent = namePar;
        }
    }
}
