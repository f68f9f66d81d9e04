using System.Collections.Generic;
using Sniper.ProtoBuf;
using UnityEngine;

/// <summary>
/// 靶车: 承载靶子并按时间运动. 基类为水平往返运动, 子类(风车等)改写运动方式.
/// 运动只由累计的运动时间决定, 以便服务器按同一时间复现靶子位置.
/// </summary>
public class TargetMoveBase : MonoBehaviour
{
    /// <summary> 开始瞄准时准星相对瞄准点的随机偏移范围 </summary>
    public Vector2 aimPosRandomRange = new Vector2(0.1f, 0.1f);

    /// <summary> 水平往返的幅度(米) </summary>
    public float moveRange = 1.5f;

    /// <summary> 运动速度 </summary>
    [HideInInspector]
    public float movSpeed;

    /// <summary> 运动方向(1 或 -1) </summary>
    [HideInInspector]
    public float movDir = 1f;

    /// <summary> 靶子的挂点, 服务器的落点坐标相对于它 </summary>
    protected Transform _trsAnchor;

    /// <summary> 靶子(及其靶环)的父节点 </summary>
    protected Transform _trsTargetParent;

    protected EuTargetMoveStyle m_euTargetMoveStyle = EuTargetMoveStyle.eu_horizontal_move;

    /// <summary> 运动参数, 发给服务器 </summary>
    protected string m_strMoveParams = string.Empty;

    protected GameObject m_goTarget;

    private float m_fMoveTime;
    private bool m_bMoving;
    private Vector3 m_vtAnchorInitPos;

    public Transform Anchor
    {
        get { return null != _trsAnchor ? _trsAnchor : transform; }
    }

    public GameObject Target
    {
        get { return m_goTarget; }
    }

    void Awake()
    {
        Init();
        InitTargetsRoundParent();
    }

    /// <summary>
    /// 初始化挂点与运动方式
    /// </summary>
    protected virtual void Init()
    {
        GameObject anchor = new GameObject("Anchor");
        anchor.transform.SetParent(transform, false);
        _trsAnchor = anchor.transform;
        m_euTargetMoveStyle = EuTargetMoveStyle.eu_horizontal_move;
        m_strMoveParams = moveRange.ToString();
    }

    public virtual void InitTargetsRoundParent()
    {
        _trsTargetParent = Anchor;
    }

    /// <summary>
    /// 把靶子挂到靶车上
    /// </summary>
    public virtual void SetTarget(GameObject targetObj)
    {
        m_goTarget = targetObj;
        m_vtAnchorInitPos = Anchor.localPosition;
        targetObj.transform.SetParent(null != _trsTargetParent ? _trsTargetParent : Anchor);
        targetObj.transform.localPosition = Vector3.zero;
        targetObj.transform.localEulerAngles = Vector3.zero;
    }

    public void SetMoveData(float speed, float dir)
    {
        movSpeed = speed;
        movDir = dir >= 0f ? 1f : -1f;
    }

    /// <summary> 累计的运动时间(秒) </summary>
    public float CalMoveTime()
    {
        return m_fMoveTime;
    }

    public void StartMove()
    {
        m_bMoving = true;
    }

    public void StopMove()
    {
        m_bMoving = false;
    }

    void Update()
    {
        if (!m_bMoving || movSpeed == 0f)
        {
            return;
        }
        m_fMoveTime += Time.deltaTime;
        TargetMovType();
    }

    /// <summary>
    /// 按运动时间计算靶子位置: 水平往返
    /// </summary>
    protected virtual void TargetMovType()
    {
        //从中点出发, 在 [-moveRange, moveRange] 间往返
        float span = 2f * moveRange;
        float p = span > 0f ? (CalMoveTime() * movSpeed + moveRange) % (2f * span) : 0f;
        float x = (p <= span ? p : 2f * span - p) - moveRange;
        Anchor.localPosition = m_vtAnchorInitPos + Vector3.right * x * movDir;
    }

    /// <summary>
    /// 靶车各运动部件, 发给服务器用于校验
    /// </summary>
    public virtual List<CCTargetSubObject> GetTargetLayerObject()
    {
        List<CCTargetSubObject> list = new List<CCTargetSubObject>();
        list.Add(SetUpSubObject(Anchor, m_euTargetMoveStyle, m_strMoveParams));
        return list;
    }

    protected CCTargetSubObject SetUpSubObject(Transform trs, EuTargetMoveStyle moveStyle, string moveParams)
    {
        Vector3 pos = trs.localPosition;
        Vector3 euler = trs.localEulerAngles;
        return CCTargetSubObject.CreateBuilder()
            .SetName(trs.name)
            .SetLocalPos(CCVector3.CreateBuilder().SetX(pos.x).SetY(pos.y).SetZ(pos.z).Build())
            .SetLocalEuler(CCVector3.CreateBuilder().SetX(euler.x).SetY(euler.y).SetZ(euler.z).Build())
            .SetMoveStyle((int)moveStyle)
            .SetMoveParams(moveParams)
            .Build();
    }
}
