/*
 * A submachine gun bullet that adds nothing to BulletBase; its constructor is empty.
 */
using UnityEngine;

//冲锋枪's子弹
public class SubmachineBullet : BulletBase
{
	public SubmachineBullet()
	{
		
	}
}
