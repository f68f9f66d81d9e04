using UnityEngine;

namespace Sniper.Util
{
    /// <summary>
    /// 界面文字的配色: 按用途 (带阴影的文字, 无阴影的文字, 按钮文字) 取颜色并设到 UILabel 上 (也可写作 label.SetTextColor(type))
    /// </summary>
    public static class TextColorUtil
    {
        /// <summary> 带阴影的文字 (分数, 品质等级) </summary>
        public enum TextColorType
        {
            White,
            Green,
            Grade_1Green,
            Grade_2Blue,
            Grade_3Orange,
            Grade_4Yellow
        }

        /// <summary> 无阴影的文字 (属性, 倒计时) </summary>
        public enum TextColorNoShadowType
        {
            White,
            Green,
            Red,
            WeaponProperties_Black,
            WeaponProperties_White
        }

        /// <summary> 按钮上的文字; *_Gray 为按钮不可用时 </summary>
        public enum IconColorType
        {
            normal,
            disable,
            White,
            Black,
            Gray,
            Green,
            Blue,
            Blue_Gray,
            Yellow,
            Yellow_Gray
        }

        public static void SetTextColor(this UILabel label, TextColorType type)
        {
            if (label == null)
            {
                return;
            }
            label.color = GetColor(type);
        }

        public static void SetTextColor(this UILabel label, TextColorNoShadowType type)
        {
            if (label == null)
            {
                return;
            }
            label.color = GetColor(type);
        }

        public static void SetTextColor(this UILabel label, IconColorType type)
        {
            if (label == null)
            {
                return;
            }
            label.color = GetColor(type);
        }

        public static Color GetColor(TextColorType type)
        {
            switch (type)
            {
                case TextColorType.Green: return new Color(0.45f, 0.95f, 0.25f, 1f);
                case TextColorType.Grade_1Green: return new Color(0.4f, 0.9f, 0.3f, 1f);
                case TextColorType.Grade_2Blue: return new Color(0.3f, 0.65f, 1f, 1f);
                case TextColorType.Grade_3Orange: return new Color(1f, 0.6f, 0.2f, 1f);
                case TextColorType.Grade_4Yellow: return new Color(1f, 0.85f, 0.2f, 1f);
                default: return Color.white;
            }
        }

        public static Color GetColor(TextColorNoShadowType type)
        {
            switch (type)
            {
                case TextColorNoShadowType.Green: return new Color(0.45f, 0.95f, 0.25f, 1f);
                case TextColorNoShadowType.Red: return new Color(1f, 0.3f, 0.25f, 1f);
                case TextColorNoShadowType.WeaponProperties_Black: return new Color(0.15f, 0.15f, 0.15f, 1f);
                default: return Color.white;
            }
        }

        public static Color GetColor(IconColorType type)
        {
            switch (type)
            {
                case IconColorType.Black: return new Color(0.1f, 0.1f, 0.1f, 1f);
                case IconColorType.Gray:
                case IconColorType.disable: return new Color(0.5f, 0.5f, 0.5f, 1f);
                case IconColorType.Green: return new Color(0.2f, 0.5f, 0.1f, 1f);
                case IconColorType.Blue: return new Color(0.1f, 0.3f, 0.6f, 1f);
                case IconColorType.Blue_Gray: return new Color(0.35f, 0.4f, 0.5f, 1f);
                case IconColorType.Yellow: return new Color(0.5f, 0.35f, 0.05f, 1f);
                case IconColorType.Yellow_Gray: return new Color(0.45f, 0.42f, 0.35f, 1f);
                default: return Color.white;
            }
        }
    }
}
