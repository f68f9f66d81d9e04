/*
 * Holds per-item-kind display settings for card icons, plus helpers that apply them to an NGUI
 * sprite. StandardGoodsIcon shrinks an icon to fit a size limit along one axis. The
 * SetGoodsIconOffsetAngle overloads set the icon's z rotation by item type or by part type. The
 * settings are public static fields, so changing one at run time affects every later card.
 */
using UnityEngine;

public class CardItemUtil
{
    public enum AspectRatio
    {
        BasedOnWidth = 0,
        BasedOnHeight = 1,
    }

    /// <summary>
    /// All six kinds are set to fit by width.
    /// </summary>
    public static AspectRatio AspectRatio_Currency_Gold = AspectRatio.BasedOnWidth;
    public static AspectRatio AspectRatio_Currency_Diamond = AspectRatio.BasedOnWidth;
    public static AspectRatio AspectRatio_Asset_Gun = AspectRatio.BasedOnWidth;
    public static AspectRatio AspectRatio_Asset_Bullet = AspectRatio.BasedOnWidth;
    public static AspectRatio AspectRatio_Asset_Part = AspectRatio.BasedOnWidth;
    public static AspectRatio AspectRatio_Crate = AspectRatio.BasedOnWidth;



    public static Vector3 Offset_Angle_Box = Vector3.zero;
    public static Vector3 Offset_Angle_Currency_Gold = Vector3.zero;
    public static Vector3 Offset_Angle_Currency_Diamond = Vector3.zero;
    /// <summary>
    /// Guns, bullets, sights and muzzles are turned 55 degrees about z; the other kinds keep zero
    /// rotation.
    /// </summary>
    public static Vector3 Offset_Angle_Asset_Gun = new Vector3(0, 0, 55);
    public static Vector3 Offset_Angle_Asset_Bullet = new Vector3(0, 0, 55);
    public static Vector3 Offset_Angle_Asset_Part_Sight = new Vector3(0, 0, 55);
    public static Vector3 Offset_Angle_Asset_Part_SupportPlate = Vector3.zero;
    public static Vector3 Offset_Angle_Asset_Part_Handle = Vector3.zero;
    public static Vector3 Offset_Angle_Asset_Part_Muzzle = new Vector3(0, 0, 55);
    public static Vector3 Offset_Angle_Crate = Vector3.zero;

    public static int MaxLength_Crate = 180;
    public static int MaxLength_VideoReward_Money = 146;

    /// <summary>
    /// Starts from the sprite's native size and only shrinks, so an icon already within the limit
    /// keeps its native size.
    /// </summary>
    public static void StandardGoodsIcon(UISprite sprGoodsIcon, AspectRatio _aspectRatio, int width = 100, int height = 100)
    {
        sprGoodsIcon.MakePixelPerfect();
        if (_aspectRatio == AspectRatio.BasedOnWidth)
        {
            float wT = (float)sprGoodsIcon.width;
            if (wT > width)
            {
                sprGoodsIcon.width = width;
                // Height is scaled with the width to keep the aspect, truncated to int: a 200x80
                // icon with width 100 becomes 100x40.
                sprGoodsIcon.height = (int)((float)width / wT * (float)(sprGoodsIcon.height));
            }
        }
        else if (_aspectRatio == AspectRatio.BasedOnHeight)
        {
            float hT = (float)sprGoodsIcon.height;
            if (hT > height)
            {
                sprGoodsIcon.height = height;
                // Example: a 60x150 icon limited to height 100 becomes 40x100.
                sprGoodsIcon.width = (int)((float)height / hT * (float)(sprGoodsIcon.width));
            }
        }
    }

    public static void SetGoodsIconOffsetAngle(UISprite sprGoodsIcon, Item.ItemType itemType)
    {
        if (null == sprGoodsIcon)
        {
            return;
        }
        switch (itemType)
        {
            // Every currency gets the gold angle, including diamonds; both angles are zero.
            case Item.ItemType.Currency:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Currency_Gold;
                break;
            case Item.ItemType.Gun:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Gun;
                break;
            case Item.ItemType.Bullet:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Bullet;
                break;
            case Item.ItemType.Sight:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Sight;
                break;
            case Item.ItemType.SupportPlate:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_SupportPlate;
                break;
            case Item.ItemType.Handle:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Handle;
                break;
            case Item.ItemType.Muzzle:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Muzzle;
                break;
            // All four box types share Offset_Angle_Box. Types not listed leave the rotation
            // unchanged.
            case Item.ItemType.VsBox:
            case Item.ItemType.AccWinBox:
            case Item.ItemType.FreeBox:
            case Item.ItemType.ComBox:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Box;
                break;
        }
    }

    public static void SetGoodsIconOffsetAngle(UISprite sprGoodsIcon, State.PartType partType)
    {
        if (null == sprGoodsIcon)
        {
            return;
        }
        // Same angles as the matching Item.ItemType cases, for callers holding a State.PartType.
        // Other values leave the rotation as it is.
        switch (partType)
        {
            case State.PartType.Sight:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Sight;
                break;
            case State.PartType.SupportPlate:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_SupportPlate;
                break;
            case State.PartType.Handle:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Handle;
                break;
            case State.PartType.Muzzle:
                sprGoodsIcon.transform.localEulerAngles = Offset_Angle_Asset_Part_Muzzle;
                break;
        }
    }
}
