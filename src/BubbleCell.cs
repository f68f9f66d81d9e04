/// <summary>
/// A bubble in a panel's BubbleMgr list: it pops in and out by scale with the rest of the panel, each cell
/// after its own delayTime. With UseEnableFollow the cell's object is shown when the panel pops in and hidden
/// after it pops out; without, the screen's own code decides whether the cell is active.
/// </summary>
public class BubbleCell : BubbleCellScale
{
    public bool UseEnableFollow = true;

    /// <summary>Shows the cell in place at once.</summary>
    public void StartUnFadeIn()
    {
        if (UseEnableFollow)
        {
            gameObject.SetActive(true);
        }
        Show(true);
    }

    /// <summary>Puts the cell back hidden, as before it popped in, until the next FadeIn.</summary>
    public void ResetFade()
    {
        Show(false);
    }
}
