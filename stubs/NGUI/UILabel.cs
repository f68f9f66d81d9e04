// Replaces NGUI's UILabel (written for this project from its callers): a widget showing a text.
public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public int fontSize = 20;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
}
