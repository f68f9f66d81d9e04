/*
 * Buffers an opponent's aim data per shot number so it can be replayed. Each ShootProcess holds a
 * queue of aim directions and, once it arrives, the shot result. OppoPlayModel keeps these in a
 * list, creates one the first time any shot number is looked up, and tracks which one is current.
 * The controller drains the current process's directions, fires it once it has a result, then
 * shifts to the next number. Playback speed grows with how many later shots are already buffered,
 * so a lagging replay catches up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sniper.ProtoBuf;
using Sniper;

public class OppoPlayModel
{
    public class ShootProcess
    {
        protected bool m_bDoShoot;
        protected int m_iShootNum;

        public Queue<Vector3> playerDirQueue;
        protected CCShootResultResponse _oShootResultRes;

        public ShootProcess(int shootNum)
        {
            m_iShootNum = shootNum;
            playerDirQueue = new Queue<Vector3>();
            m_bDoShoot = true;
            _oShootResultRes = null;
        }

        public int ShootNum
        {
            get { return m_iShootNum; }
        }

        public CCShootResultResponse ShootResult
        {
            get { return _oShootResultRes; }
            set { _oShootResultRes = value; }
        }

        public void AddDir(Vector3 dir)
        {
            playerDirQueue.Enqueue(dir);
        }

        /// <summary>
        /// Dequeue throws on an empty queue, so callers check HasData first.
        /// </summary>
        public Vector3 GetWantedDir()
        {
            return playerDirQueue.Dequeue();
        }

        /// <summary>
        /// True only after a result has been attached and before Shoot has run.
        /// </summary>
        public bool IsCanShoot()
        {
            return m_bDoShoot && _oShootResultRes != null;
        }

        public bool HasData()
        {
            return RemainDirCnt() > 0;
        }

        public int RemainDirCnt()
        {
            int count = playerDirQueue.Count;
            return count;
        }

        /// <summary>
        /// Marks the process as fired and drops any directions still queued, so IsCanShoot and
        /// HasData both turn false; a process therefore fires at most once.
        /// </summary>
        public CCShootResultResponse Shoot()
        {
            m_bDoShoot = false;
            playerDirQueue.Clear();
            return _oShootResultRes;
        }

        public bool IsFinishSimulate()
        {
            return !m_bDoShoot;
        }
    }

    private List<ShootProcess> m_listPorcess;

    private int m_iCurProcNum;
    private ShootProcess m_oCurProc;

    public OppoPlayModel()
    {
        m_listPorcess = new List<ShootProcess>();
    }

    public ShootProcess CurShootProc
    {
        get {
            // Resolved lazily: m_iCurProcNum starts at 0, so reading this before ForceShift looks
            // up, and if needed creates, shot 0.
            if (m_oCurProc == null)
            {
                m_oCurProc = GetProc(m_iCurProcNum);
            }
            return m_oCurProc;
        }
    }

    /// <summary>
    /// Returns the cached current process when its number matches, otherwise searches the list by
    /// ShootNum. If none matches, it creates and stores an empty process, so this never returns
    /// null and an unknown number grows the list.
    /// </summary>
    public ShootProcess GetProc(int shootNum)
    {
        if (m_oCurProc != null && m_oCurProc.ShootNum == shootNum)
        {
            return m_oCurProc;
        }

        ShootProcess proc = null;
        for (int i = 0; i < m_listPorcess.Count; i++)
        {
            if (m_listPorcess[i].ShootNum == shootNum)
            {
                proc = m_listPorcess[i];
                break;
            }
        }
        if (proc == null)
        {
            proc = new ShootProcess(shootNum);
            m_listPorcess.Add(proc);
        }

        return proc;
    }

    public void AddDir(Vector3 dir,int shootNum)
    {
        ShootProcess proc = GetProc(shootNum);
        proc.AddDir(dir);
    }

    /// <summary>
    /// The final direction is queued behind any earlier ones so the replay ends aimed at it, then
    /// the result is attached, which makes the process able to shoot.
    /// </summary>
    public void AddShootInfo(CCShootResultResponse shootRes, Vector3 lastDir)
    {
        ShootProcess proc = GetProc(shootRes.ShootNum);
        proc.AddDir(lastDir);
        proc.ShootResult = shootRes;
    }

    public void ForceShift(int shootNum)
    {
        m_oCurProc = GetProc(shootNum);
        m_iCurProcNum = shootNum;
    }

    public void ShiftNextShoot()
    {
        // Steps to exactly current + 1, creating that process if absent; m_oCurProc must already
        // be set.
        int nextShootNum = m_oCurProc.ShootNum + 1;
        m_oCurProc = GetProc(nextShootNum);
        m_iCurProcNum = nextShootNum;
    }

    private float speed;
    /// <summary>
    /// Example: a non-robot base of 1.1 with two later shots buffered gives 1.1 × 3 = 3.3. With
    /// none buffered and four directions left, it gives 1.1 + 0.4 = 1.5. A robot starts from the
    /// reciprocal of Var.AI_SEND_DATA_INTERNAL.
    /// </summary>
    public float GetExecuteSpeed(bool isRobot)
    {
        if (isRobot)
        {
            speed = 1.0f / Var.AI_SEND_DATA_INTERNAL;
        }
        else
        {
            speed = 1.1f;
        }

        int remainShoot = RemainShootCount();
        if (remainShoot > 0)
        {
            speed *= (remainShoot + 1);
        }
        else
        {
            int remainData = m_oCurProc.RemainDirCnt();
            speed += remainData * 0.1f;
        }
        return speed;
    }

    /// <summary>
    /// Counts processes whose ShootNum is above the current one, regardless of list order.
    /// </summary>
    private int RemainShootCount()
    {
        int count = 0;
        for (int i = 0; i < m_listPorcess.Count; i++)
        {
            if (m_listPorcess[i].ShootNum > m_oCurProc.ShootNum)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Used to skip ahead when the current process has no directions and no result to fire.
    /// </summary>
    public bool IsExistNextValidShootProc()
    {
        int curShootNum = m_oCurProc.ShootNum;
        for (int i = 0; i < m_listPorcess.Count; i++)
        {
            if (m_listPorcess[i].ShootNum > curShootNum)
            {
                return true;
            }
        }

        return false;
    }

}
