/*
 * Base for a chain of steps that control time during a bullet's flight. Each step holds its timing
 * settings, a curve, the bullet, and a link to the next step. IsProcessEnd walks the chain
 * recursively. The constructor needs a camera whose first child carries a MotionBlur component,
 * and it switches that blur off.
 */
using UnityEngine;

/// <summary>子弹飞行过程中的时间流逝处理流程</summary>
public class BulletTimeProcessBase
{
    public enum BulletProcessType
    {
        CtlByTime,  //子弹飞行时间控制流程完结
        CtlByPropotion, //子弹飞行路径比例控制流程完结
    }

    /// <summary>
    /// Maps a timing value t to a curved value for MoveCurve.
    /// </summary>
    public delegate float Curve(float t);
    ///<summary>此流程使用的工厂</summary>
    public ProcessFactoryBase factory;
    ///<summary>是否使用子弹尾巴</summary>
    public bool enableTail;
    ///<summary>是否使用运动模糊(可以在工程中设置)</summary>
    public bool enableMotionBlur = true;
    ///<summary>使用的运动模糊脚本</summary>
    protected MotionBlur motionBlurScript;
    ///<summary>流程类型</summary>
    public BulletProcessType processType;
    ///<summary>下一步的流程</summary>
    public BulletTimeProcessBase nextStep;
    ///<summary>计时参考点</summary>
    public GameObject center;
    ///<summary>计时增加速度</summary>
    protected float movCtl;
    ///<summary>计时的曲线</summary>
    public Curve MoveCurve;
    ///<summary>流程用时</summary>
    public float duration;
    ///<summary>流程开始时间</summary>
    protected float processStartTime;
    ///<summary>子弹发射时使用的相机</summary>
    protected Camera bulletEffectCam;
    ///<summary>子弹基对象</summary>
    public BulletBase bulletBase;
    ///<summary>当前流程下的场景时间缩放参考</summary>
    public float timescale;

    /// <summary>相机移动速率缩放参考</summary>
    public float camMovTimeScale;

    /// <summary>当前流程是否完结</summary>
    public bool isCurProcessEnd;

    // 整个流程处理结束，带递归
    public bool IsProcessEnd
    {
        // The chain counts as finished only when this step and every later step have their flag
        // set. For example, A to B to C is finished only when all three are done.
        get
        {
            if (null == nextStep)
            {
                return isCurProcessEnd;
            }
            else
            {
                return (isCurProcessEnd && nextStep.IsProcessEnd);
            }
        }
    }

    //保护构造函数
    protected BulletTimeProcessBase(Camera bCam, ProcessFactoryBase fac)
    {
        bulletEffectCam = bCam;
        factory = fac;
        isCurProcessEnd = false;
        movCtl = 0;
        timescale = 1;
        duration = 1f;
        // GetChild(0) throws if the camera has no child, and a missing MotionBlur leaves the next
        // line with a null reference.
        motionBlurScript = bulletEffectCam.transform.GetChild(0).GetComponent<MotionBlur>();
        motionBlurScript.enabled = false;
    }

    /// <summary>
    /// 重置
    /// </summary>
    public virtual void Reset()
    {
        // Reset clears only the finished flag and the timer speed. Timescale, duration and
        // nextStep are kept.
        isCurProcessEnd = false;
        movCtl = 0;
    }

    public virtual void CamMoveType()
    {
    }

}
