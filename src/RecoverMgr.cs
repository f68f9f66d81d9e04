/*
 * Lazily created singleton that, on a local timeout result, hides the wait indicator if one
 * exists, and can open the recover popup.
 */
using UnityEngine;

public class RecoverMgr
{
    private static RecoverMgr instance;
    public RecoverMgr()
    {
    }

    public static RecoverMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RecoverMgr();
            }
            return instance;
        }
    }


    public void Dispose()
    {
        // Clearing the static reference makes the next Instance read build a new object.
        instance = null;
    }


    public void Handle_Recover(State.ResponseResult responseResult)
    {
        switch (responseResult)
        {
            case State.ResponseResult.Ok:
                break;
            // Ok and unlisted results fall through with no action.
            case State.ResponseResult.LocalTimeOut:
                if(null!=UIWaitResponse.Instance)UIWaitResponse.Instance.HideWait();
                
                break;

        }
    }

    public void EnableUIRecover()
    {
        Debug.Log("-------------EnableUIRecover-----------------");

        Sniper.Mgr.PopWindowMgr.Instance.Go_Recover();
    }
}
