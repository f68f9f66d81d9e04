// Replaces NGUI's UISpriteData (written for this project from its callers): one sprite of an atlas.
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
}
