/*
 * Dresses a special bullet with two trail effects and a head effect attached to named anchor
 * children. ResetData tunes the trails per follow type and shows the bullet, its parent and the
 * anchors. Awake must run first, because every other method relies on the transforms it caches.
 * Update calls DoTail each frame, which only clears the rotate flag once the linked bullet is
 * almost at the end of its path.
 */
using Sniper.Audio;
using UnityEngine;

public class BulletSpecialTail : MonoBehaviour
{
    //挂点
    private Transform tAnchorHead;
    private Transform tAnchorLeft;
    private Transform tAnchorRight;


    //弹壳根节点
    private Transform tbulletSlug;

    //特效效果
    private TrailRenderer leftTailRender;
    private TrailRenderer rightTailRender;
    
    //控制器
    private BulletBase _oBulletBase;


    //flag 开始旋转
    private bool _bStartRotate;

    //旋转偏移
    int rotateEulerOff = 280;

    /// <summary>
    /// ResetData uses this to choose trail lifetime, trail width and rotateEulerOff.
    /// </summary>
    public enum EuFollowType
    {
        eu_hit_target_eye = 0,      //击中眼部
        eu_great_follow,            //大跟随
        eu_fast_follow,             //快跟随
        eu_miss_target,             //未击中靶子
    }

    void Awake()
    {        
        //弹壳根节点
        tbulletSlug = transform.parent;

        //特效挂点
        tAnchorHead = transform.Find("Anchor Head");
        tAnchorLeft = transform.Find("Anchor Left");
        tAnchorRight = transform.Find("Anchor Right");
    }

    void Update()
    {
        DoTail();
    }

    /// <summary>
    /// 设置初始的特效
    /// </summary>
    /// <param name="objTail1"></param>
    /// <param name="objTail2"></param>
    public void SetInit( GameObject objTail1, GameObject objTail2 )
    {
        if ( null != objTail1 )
        {
            // SetParent keeps the world pose by default, so the local pose and scale are zeroed
            // afterward to sit the trail exactly on its anchor.
            objTail1.transform.SetParent( tAnchorLeft );
            objTail1.transform.localPosition = Vector3.zero;
            objTail1.transform.localEulerAngles = Vector3.zero;
            objTail1.transform.localScale = Vector3.one;

            leftTailRender = objTail1.GetComponent<TrailRenderer>();
        }
        if ( null != objTail2 )
        {
            objTail2.transform.SetParent( tAnchorRight );
            objTail2.transform.localPosition = Vector3.zero;
            objTail2.transform.localEulerAngles = Vector3.zero;
            objTail2.transform.localScale = Vector3.one;

            rightTailRender = objTail2.GetComponent<TrailRenderer>();
        }
    }

    /// <summary>
    /// 设置艾雅大师的特效
    /// </summary>
    /// <param name="objEffectWindy"></param>
    public void SetEffectWindy(GameObject objEffectWindy)
    {
        if (null == objEffectWindy)
        {
            Debug.Log("objEffectWindy is null !!!");
            return;
        }     
        // The head effect is attached in the same way to the head anchor, which SetLightRing
        // toggles.
        objEffectWindy.transform.SetParent( tAnchorHead);
        objEffectWindy.transform.localPosition = Vector3.zero;
        objEffectWindy.transform.localEulerAngles = Vector3.zero;
        objEffectWindy.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 重新设定艾雅大师的数据
    /// </summary>
    /// <param name="bulletBase"></param>
    /// <param name="followType"></param>
    public void ResetData(BulletBase bulletBase , EuFollowType followType)
    {
        // The bullet is stored and everything is activated before the trails are tuned. kFloat
        // becomes TrailRenderer.time in seconds and kSpeed becomes startWidth. Eye hits use 0.5
        // and 0.045, the follow types use 0.2 and 0.06, and misses use 0.05 and 0.01.
        _oBulletBase = bulletBase;
        _bStartRotate = true;
        SetSpecialTail(true);

        float kFloat = 1.5f;
        float kSpeed = 1f;
        switch (followType)
        {
            case EuFollowType.eu_hit_target_eye:
                kFloat = 0.5f;
                kSpeed = 0.045f;

                rotateEulerOff = 280;

                break;

            case EuFollowType.eu_great_follow:
            case EuFollowType.eu_fast_follow:
                kFloat = 0.2f;
                kSpeed = 0.06f;

                rotateEulerOff = 1200;
                break;

            case EuFollowType.eu_miss_target:
                kFloat = 0.05f;
                kSpeed = 0.01f;

                rotateEulerOff = 1200;
                break;
            // An unlisted type keeps 1.5 and 1 for the trails and leaves rotateEulerOff at its
            // previous value.
            default:
                break;
        }

        if (null != leftTailRender)
        {
            leftTailRender.time = kFloat;
            leftTailRender.startWidth = kSpeed;
        }

        if (null != rightTailRender)
        {
            rightTailRender.time = kFloat;
            rightTailRender.startWidth = kSpeed;
        }
    }

    /// <summary>
    /// 设置是否激活自身与尾巴
    /// </summary>
    public void SetSpecialTail(bool bActive)
    {
        //隐藏或显示子弹游戏对象
        tbulletSlug.gameObject.SetActive(bActive);
        // The parent root is toggled first. While the parent is off, this object stays hidden even
        // if its own flag is on.
        gameObject.SetActive(bActive);

        SetTail(bActive);
        SetLightRing(bActive);
    }

    //执行尾巴的任务
    public void DoTail()
    {
        if (null != _oBulletBase)
        {
            if (_bStartRotate)
            {
                // Once BulletMovePercent passes 0.999 the flag is cleared, and it is not set again
                // until the next ResetData.
                float kPercent = _oBulletBase.BulletMovePercent;

                if (kPercent > 0.999f)
                {
                    _bStartRotate = false;
                    return;
                }
            }
        }
        
    }

    /// <summary>
    /// 设置尾巴的激活状态
    /// </summary>
    public void SetTail( bool active )
    {
        // Only the left anchor is toggled here; the right trail's anchor is left as it is.
        if ( null != tAnchorLeft )
            tAnchorLeft.gameObject.SetActive(active);
    }

    /// <summary>
    /// 设置光圈的激活状态
    /// </summary>
    public void SetLightRing(bool active)
    {
        if ( null != tAnchorHead )
            tAnchorHead.gameObject.SetActive(active);
    }

}
