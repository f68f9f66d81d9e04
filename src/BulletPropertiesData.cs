/*
 * Supplies BulletInfo by bullet type. Submachine, with wind resistance 0.8, is the only entry, and
 * any other value falls back to it. The struct is returned by value, but its arrays are shared
 * references.
 */
using UnityEngine;

public class BulletPropertiesData
{
	private BulletProperties.BulletInfo submachineBullet = new BulletProperties.BulletInfo (0.8f);

	public BulletPropertiesData ()
	{
	}

	public BulletProperties.BulletInfo GetBulletInfo (BulletProperties.BulletType bulletType)
	{
		BulletProperties.BulletType type = bulletType;
		switch (type) {
		case BulletProperties.BulletType.Submachine:
			return submachineBullet;
		}
		return submachineBullet;
	}
}
