/// <summary>
/// A target type that adds nothing to TargetBase and uses its behaviour as is.
/// </summary>
public class HumanFormTarget : TargetBase
{
}
