// Replaces NGUI's UISprite (written for this project from its callers): a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Flip { Nothing, Horizontally }

    public UIAtlas atlas;
    public string spriteName = "";
    public Flip flip = Flip.Nothing;
    public float fillAmount = 1f;

    Material mMat;

    public override Material material
    {
        get => mMat != null ? mMat : (atlas != null ? atlas.spriteMaterial : null);
        set => mMat = value;
    }
}
