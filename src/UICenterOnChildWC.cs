/// <summary>
/// UICenterOnChild for a MyWrapContent list: it centres the same way; the wrap content follows the
/// scroll view's moves by itself.
/// </summary>
public class UICenterOnChildWC : UICenterOnChild
{
}
