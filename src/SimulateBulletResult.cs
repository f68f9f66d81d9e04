/// <summary>
/// 记录一次射击(子弹飞行)的模拟过程, 用于与服务器返回的结果对照
/// </summary>
public class SimulateBulletResult
{
    /// <summary> 当前模拟的步骤 </summary>
    public EuSimulateStep m_euSimulateStep = EuSimulateStep.eu_simulate_finish;

    /// <summary> 当前模拟的射击序号 </summary>
    public int m_iSimulateShootNum;

    /// <summary> 模拟结束后的累计得分 </summary>
    public int m_iTotalScore;

    /// <summary>
    /// 子弹开始飞行
    /// </summary>
    public void BulletBeginMove(int shootNum)
    {
        m_iSimulateShootNum = shootNum;
        m_euSimulateStep = EuSimulateStep.eu_move_start;
    }

    /// <summary>
    /// 子弹开始飞行(已知结果的累计得分)
    /// </summary>
    public void BulletBeginMove(int shootNum, int totalScore)
    {
        BulletBeginMove(shootNum);
        UpdateTotalScore(totalScore);
    }

    public void UpdateTotalScore(int totalScore)
    {
        m_iTotalScore = totalScore;
    }

    /// <summary>
    /// 服务器的回合数已超过当前模拟的射击, 即已经换手
    /// </summary>
    public bool IsChangeTurn(int roundCnt)
    {
        return roundCnt > m_iSimulateShootNum;
    }

    /// <summary>
    /// 服务器的回合数正是当前模拟的射击
    /// </summary>
    public bool IsSimulatingCurRound(int roundCnt)
    {
        return roundCnt == m_iSimulateShootNum;
    }
}
