// Replaces NGUI's NGUIText (written for this project from its callers): only the label alignment is used.
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center }
}
