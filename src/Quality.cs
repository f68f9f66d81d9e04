/// <summary>
/// Members run in ascending order from Worst 1 to Super 5, and NULL 0 means no value.
/// </summary>
public enum Quality
{
	//空
	NULL = 0,
	//最差
	Worst = 1,
	//低配手机
	Low = 2,
	//中配手机
	Medium = 3,
	//高配手机
	High = 4,
	//超级配置手机
	Super = 5
}
