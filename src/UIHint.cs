/*
 * Keeps hint text and button callbacks in static fields, so a caller can fill them in before
 * opening a hint panel. The panel subclasses then read the text during Init and call the callbacks
 * when a button is clicked. The Register methods add listeners to these slots, and ClearAction
 * empties all four after a click has been handled.
 */
using System;
using UnityEngine;

public class UIHint : PanelBase {

	protected UILabel labHintInfo_1;
	protected UILabel labHintInfo_2;

    protected static System.Action onClickOk;
    protected static System.Action onClickNo;
    protected static System.Action onClickYesBefore;
    protected static System.Action onClickYesAfter;
    private static string _strHintInfo_1 = string.Empty;
	private static string _strHintInfo_2 = string.Empty;
	public static string strHintInfo_1 {
		get {
			return _strHintInfo_1;
		}
		
		set {
			_strHintInfo_1 = value;
			
			// When strHintInfo_1 is reset, strHintInfo_2 needs to be reset,
			// else strHintInfo_2 will follow strHintInfo_1 to get the same hint.
			_strHintInfo_2 = string.Empty;
		}
	}
	
	public static string strHintInfo_2 {
		get {
			return _strHintInfo_2;
		}
		
		set {
			_strHintInfo_2 = value;
		}
	}

    /// <summary>
    /// This is an instance method, but it resets static fields, so any hint panel that calls it
    /// clears the callbacks for every hint panel.
    /// </summary>
    protected void ClearAction()
    {
        onClickOk = null;
        onClickNo = null;
        onClickYesBefore = null;
        onClickYesAfter = null;
    }

    /// <summary>
    /// A null listener is refused and the method returns false. A listener that is registered twice
    /// is chained twice and runs twice.
    /// </summary>
    public static bool RegisterOnClickOkListener(System.Action listener)
    {
        if (listener == null)
        {
            return false;
        }
        onClickOk += listener;
        return true;
    }

    public static bool RegisterOnClickNoListener(System.Action listener)
    {
        if (listener == null)
        {
            return false;
        }
        onClickNo += listener;
        return true;
    }
    public static bool RegisterOnClickYesBeforeListener(System.Action listener)
    {
        if (listener == null)
        {
            return false;
        }
        onClickYesBefore += listener;
        return true;
    }
    public static bool RegisterOnClickYesAfterListener(System.Action listener)
    {
        if (listener == null)
        {
            return false;
        }
        onClickYesAfter += listener;
        return true;
    }
}
