/*
 * Rifle whose sight setup runs GunBase's SetSight without changes.
 */
using UnityEngine;

public class M82A1 : GunBase
{
	public override void SetSight(Sight sightScript)
	{
		base.SetSight(sightScript);
	}
}
