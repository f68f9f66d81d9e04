using System.Collections.Generic;
using Sniper.ProtoBuf;
using UnityEngine;

/// <summary>
/// Spins a hub by a fixed step on each move update and hangs the target under an anchor. On attach
/// it looks up the target's children named Round1 to Round3.
/// </summary>
public class CarrierWindmill3Target : TargetMoveBase
{
	public GameObject anchor;

	public GameObject center;

	private Transform anchor1;

	private Transform anchor2;

	private Transform anchor3;

	protected override void Init()
	{
		m_euTargetMoveStyle = EuTargetMoveStyle.eu_wind_mill_3;
	}

	public override void InitTargetsRoundParent()
	{
		_trsTargetParent = anchor.transform;
	}

	public override List<CCTargetSubObject> GetTargetLayerObject()
	{
		// Returns null, so callers get no list of sub-objects.
		return null;
	}

	public override void SetTarget(GameObject targetObj)
	{
		base.SetTarget(targetObj);
		_trsAnchor = anchor.transform;
		targetObj.transform.parent = anchor.transform;
		targetObj.transform.localPosition = Vector3.zero;
		targetObj.transform.localEulerAngles = Vector3.zero;
		// Find gives null when no child has that name.
		anchor1 = targetObj.transform.Find("Round1");
		anchor2 = targetObj.transform.Find("Round2");
		anchor3 = targetObj.transform.Find("Round3");
	}

	protected override void TargetMovType()
	{
		// Turns the hub by movDir·movSpeed degrees about its own z axis on each call, with no time
		// scaling.
		center.transform.Rotate(Vector3.forward * movDir * movSpeed);
	}
}
