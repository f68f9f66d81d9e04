// Replaces NGUI's UITexture (written for this project from its callers): a widget showing a texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
