/// <summary>
/// 界面语言 (LanguageCfg 的列)
/// </summary>
public enum LanguageType
{
    English = 0,
    Chinese = 1,
    Japanese = 2
}
