using System;

namespace Sniper.FileType.ConfigItem
{
    /// <summary>
    /// 配置表条目基类: 一行数据, 以 m_Id 为键.
    /// 表格是逗号分隔的 CSV, 单元格内的多个值用下面的分隔符:
    /// "1|0|300" 一个 ComItem (类型|id|数量), "a||b" 一组, "a|||b" 一组的一组.
    /// 文本中的逗号写作 valCommaReplace, 双引号写作 valDoubleQuotesReplace, 换行写作 \n.
    /// </summary>
    public class ConfigItem
    {
        public const char valSP = '|';
        public static readonly char[] valSPs = new char[] { valSP };
        public const string valDoubleSP = "||";
        public const string valThreeSP = "|||";

        public const string valComma = ",";
        public const string valCommaReplace = "&#44;";
        public const string valDoubleQuotes = "\"";
        public const string valDoubleQuotesReplace = "&quot;";
        public const string valEnter = "\n";
        public const string valEnterReplace = "\\n";

        public int m_Id;

        public static string[] StrSplit(string str, string separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }
            return str.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string StrReplace(string str, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            return str.Replace(oldValue, newValue);
        }

        public static string CommaReplace(string str)
        {
            return StrReplace(str, valCommaReplace, valComma);
        }

        public static string EnterReplace(string str)
        {
            return StrReplace(str, valEnterReplace, valEnter);
        }
    }
}
