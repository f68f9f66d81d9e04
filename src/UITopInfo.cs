/// <summary>
/// 主界面顶部信息栏 (UIMgr.UIPanelType.UITopInfo, 由 UIMainMenu 打开): 即 UICashAndGem (金币, 钻石, 设置按钮)
/// </summary>
public class UITopInfo : UICashAndGem
{
}
