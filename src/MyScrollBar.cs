using UnityEngine;

/// <summary>
/// The scroll bar beside a scroll list. It only shows where the list is; nothing is drawn here, so putting
/// it back at the top (ResetScrollBar) has nothing to move.
/// </summary>
public class MyScrollBar : MonoBehaviour
{
    public void ResetScrollBar()
    {
    }
}
