/*
 * A sprite that can draw in greyscale by swapping its material. The material getter returns
 * mat_spriteGray in Gray mode when one exists, and otherwise the normal or atlas material. SetGray
 * builds the grey material once, using a packed shader inside a UIScrollView and a coloured one
 * elsewhere, and copies the atlas texture onto it. SetNormal switches back without freeing it.
 */
using UnityEngine;


public class UISpriteGray : UISprite
{
    public enum SpriteGrayColor
    {
        Gray = 1,
        Normal = 2,
    }
    public SpriteGrayColor spriteGrayColor = SpriteGrayColor.Gray;
    public Material mat_spriteGray;

    public override Material material
    {
        get
        {
            // Falls back to the atlas material when no material is set directly.
            Material mat = base.material;
         
            if (mat == null)
            {
                 mat = (atlas != null) ? atlas.spriteMaterial : null;
            }

            if(spriteGrayColor == SpriteGrayColor.Gray)
            {
                // Gray mode with no grey material yet draws normally; this is the case for the
                // Gray default until SetGray runs.
                return (null != mat_spriteGray) ? mat_spriteGray : mat;
            }
            else
            {
                return mat;
            }
        }
    }

    public void SetGray()
    {
        if (null == mat_spriteGray)
        {
           // The shader is chosen by whether the sprite sits inside a UIScrollView.
           UIScrollView scrollView = gameObject.GetComponentInParent<UIScrollView>();
           if (null != scrollView)
           {
               mat_spriteGray = new Material(Shader.Find("Hidden/Unlit/Transparent Packed Gray"));
           }
           else
           {
               mat_spriteGray = new Material(Shader.Find("Unlit/Transparent Colored Gray"));
           }
           // The grey material must sample the same atlas texture as the normal one to show the
           // same sprites.
           mat_spriteGray.mainTexture = atlas.spriteMaterial.mainTexture;
        }
        spriteGrayColor = SpriteGrayColor.Gray;
    }

    public void SetNormal()
    {
        spriteGrayColor = SpriteGrayColor.Normal;
    }
}
