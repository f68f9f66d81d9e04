/*
 * Gun type adding nothing to GunBase; SetSight only calls base.
 */
using Sniper;
using UnityEngine;

public class DSG1 : GunBase
{

    public DSG1()
    {
    }

    public override void SetSight(Sight sightScript)
    {
        base.SetSight(sightScript);
    }
}
