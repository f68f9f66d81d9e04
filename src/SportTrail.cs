/*
 * Moves and spins a stamina-bar icon in a repeating four-stage path, or places it in a fixed spot
 * for the other modes. ResetTrail chooses the mode and switches the component itself, RotateSelf
 * and the UITweener on or off. Update runs only in Sport_Add_Rotate mode. It advances a normalized
 * time, steps through the stages and blends between pairs of points in movePosition.
 */
using UnityEngine;

/// <summary>
/// 锁箭界面上的耐力条图标喷射轨迹运行
/// 点输入，4面版  1设定break，2 赋值break，3上升break，4下降break
/// </summary>
public class SportTrail : MonoBehaviour
{
    #region 常变量
    public enum SportMode
    {
        Static,   //静止
        Sport_Add_Rotate,//运动+旋转
        Only_Rotate,    //单纯旋转
        Self_Tween,
    }
    #endregion

    #region 成员变量
    public float rotateSpeed = 500.0f;  //初始时转动速度
    public float rotateSpeedSlowRate = 0.05f;   //运动过程中，旋转速度比
    /// <summary>
    /// These are time thresholds on the normalized 0..1 cycle. Once time passes the current stage's
    /// entry, the stage index moves up by one.
    /// </summary>
    public float[] arrStageTime = { 0.04f, 0.30f, 0.75f, 0.10f };
    public AnimationCurve poositionSpeed_AnimationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 1.0f));
    public Vector3[] movePosition = new Vector3[4];
    /// <summary>
    /// Each row is a pair of movePosition indices to blend from and to. Stage 1, for example, moves
    /// from point 2 to point 1.
    /// </summary>
    private int[,] arrStagePosition = new int[,] { { 0, 1 }, { 2, 1 }, { 2, 3 }, { 1, 3 } };    //行为点
    public float speed = 0.05f;

    private RotateSelf rotateSelf;
    private UITweener tweener;
    private int stageIndex = 0;
    private float time = 0.0f;

    #endregion

    #region 函数
    /// <summary>
    /// Starts with all three components off, so nothing moves until ResetTrail is called. Both
    /// RotateSelf and UITweener must be on the same object.
    /// </summary>
    void Awake()
    {
        rotateSelf = gameObject.GetComponent<RotateSelf>();
        tweener = gameObject.GetComponent<UITweener>();
        tweener.enabled = rotateSelf.enabled = enabled = false;
    }

    public void ResetTrail(SportMode sportMode = SportMode.Sport_Add_Rotate)
    {
        switch (sportMode)
        {
            case SportTrail.SportMode.Sport_Add_Rotate:
                time = 0.0f;
                stageIndex = 0;
                transform.localPosition = movePosition[0];
                break;
            case SportTrail.SportMode.Only_Rotate:
                transform.localPosition = movePosition[1];
                break;
            case SportTrail.SportMode.Static:
                transform.localPosition = movePosition[1];
                break;
            case SportTrail.SportMode.Self_Tween:
                transform.localPosition = movePosition[1];
                break;
            default:
                break;
        }
        // Update, and so the path, runs only in Sport_Add_Rotate mode. Rotation runs in that mode
        // and in Only_Rotate.
        enabled = SportMode.Sport_Add_Rotate == sportMode;
        rotateSelf.enabled = sportMode == SportMode.Sport_Add_Rotate || SportMode.Only_Rotate == sportMode;
        tweener.enabled = SportMode.Self_Tween == sportMode;
        transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        // With speed 0.05, one full cycle takes about 20 seconds of frame time.
        time += Time.deltaTime * speed;    //[0,1]
        // When time passes 1, the cycle wraps back to stage 0 and the rotation angle resets.
        if(time > 1.0f)
        {
            time = 0.0f;
            stageIndex = 0;
            transform.localEulerAngles = Vector3.zero;
        }

        // Only one stage is advanced per frame. The clamp keeps stage 3 once reached, even though
        // its threshold of 0.10 is always exceeded by then.
        if (time > arrStageTime[stageIndex])
            stageIndex = Mathf.Clamp(stageIndex+1,0,3);

        // The icon spins at full speed only for the first 0.04 of the cycle, about 0.8 s at the
        // default speed. After that it spins at 500 × 0.05 = 25.
        if (time < arrStageTime[0])
        {
            rotateSelf.rotateSpeed = rotateSpeed;
        }
        else
        {
            rotateSelf.rotateSpeed = rotateSpeed * rotateSpeedSlowRate;
        }

        // The curve is evaluated on the whole cycle's time, not on time within the stage. The
        // blend factor therefore keeps growing across stage changes.
        transform.localPosition = Vector3.Lerp(movePosition[arrStagePosition[stageIndex, 0]], movePosition[arrStagePosition[stageIndex, 1]], poositionSpeed_AnimationCurve.Evaluate(time));
    }
    #endregion
}
