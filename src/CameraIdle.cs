/*
 * Shared state for idle camera steps: camera and player transforms, begin and end positions,
 * progress and a finish flag; subclasses supply Update, Reset clears progress.
 */
using UnityEngine;

public abstract class CameraIdle
{
    protected Transform _trsCamera;
    protected Transform _trsPlayer;
    protected Vector3 beginPos;
    protected Vector3 endPos;
    protected float _fPercent;
    protected bool m_bFinish;

    public abstract void Update();
    public virtual void Reset()
    {
        _fPercent = 0;
        m_bFinish = false;
    }
    public virtual bool IsFinish()
    {
        return m_bFinish;
    }
}
