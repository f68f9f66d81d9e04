using UnityEngine;

/// <summary>
/// Shows or hides a UI object, popping it in or out through its bubbles (BubbleCellBase) when isTween is set:
/// hidden objects are deactivated once their bubbles are out. useDelay makes the bubbles wait their delayTime.
/// </summary>
public static class BubbleTools
{
    public static void SetActive(GameObject go, bool active = true, bool isTween = false, bool useDelay = true)
    {
        if (null == go)
        {
            return;
        }
        BubbleCellBase[] cells = go.GetComponents<BubbleCellBase>();
        if (active)
        {
            go.SetActive(true);
            foreach (BubbleCellBase cell in cells)
            {
                if (isTween)
                {
                    cell.FadeIn(useDelay);
                }
                else
                {
                    cell.Show(true);
                }
            }
        }
        else if (!isTween || cells.Length == 0 || !go.activeInHierarchy)
        {
            go.SetActive(false);
        }
        else
        {
            foreach (BubbleCellBase cell in cells)
            {
                cell.FadeOut(useDelay, true);
            }
        }
    }
}
