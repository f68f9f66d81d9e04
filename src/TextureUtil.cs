using UnityEngine;

/// <summary>
/// Picture helpers for screens: the sprite name of a picture id (the Picture table), and the color
/// tints of tab icons.
/// </summary>
public static class TextureUtil
{
    public enum TextureColorType
    {
        White,
        Gray,
        Mode_Class_Yellow,
        Mode_Rush_Blue,
    }

    public static string GetTextureName(int pictureId)
    {
        return GameData.Instance().ConfigFileMgr.PictureCfg[pictureId].m_Name;
    }

    public static void SetTextureColor(UISprite sprite, TextureColorType colorType)
    {
        if (null == sprite)
        {
            return;
        }
        switch (colorType)
        {
            case TextureColorType.White:
                sprite.color = Color.white;
                break;
            case TextureColorType.Gray:
                sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                break;
            case TextureColorType.Mode_Class_Yellow:
                sprite.color = new Color(1f, 0.78f, 0.16f, 1f);
                break;
            case TextureColorType.Mode_Rush_Blue:
                sprite.color = new Color(0.16f, 0.6f, 1f, 1f);
                break;
        }
    }
}
