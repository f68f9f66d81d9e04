/*
 * Drives a target on a windmill. A hub spins at a steady rate, while an anchor holding the target
 * slides out to one blade tip and back, then moves on to the next blade. Init builds the
 * blade-offset string, and GetTargetLayerObject reports it along with the hub's spin rate.
 */
using System.Collections.Generic;
using Sniper.ProtoBuf;
using UnityEngine;

public class CarrierWindmill : TargetMoveBase
{
	public GameObject[] bladesPos;

	public GameObject anchor;

	public GameObject center;

	private Vector3 _vtWindRotate;

	protected override void Init()
	{
		_trsAnchor = anchor.transform;
		m_euTargetMoveStyle = EuTargetMoveStyle.eu_wind_mill_move;
		m_strMoveParams = string.Empty;
		// Blade offsets become "x_y_z" groups joined by commas, in array order.
		for (int i = 0; i < bladesPos.Length; i++)
		{
			Vector3 localPosition = bladesPos[i].transform.localPosition;
			if (i == 0)
			{
				m_strMoveParams = $"{localPosition.x}_{localPosition.y}_{localPosition.z}";
			}
			else
			{
				m_strMoveParams = m_strMoveParams + $",{localPosition.x}_{localPosition.y}_{localPosition.z}";
			}
		}
		Debug.Log(m_strMoveParams);
		// The hub turns 3 degrees about local z for each unit of move time, before movDir.
		_vtWindRotate = new Vector3(0f, 0f, 3f);
	}

	public override void SetTarget(GameObject targetObj)
	{
		base.SetTarget(targetObj);
		// The target becomes a child of the anchor with a zeroed pose, so it moves with the
		// anchor.
		targetObj.transform.parent = anchor.transform;
		targetObj.transform.localPosition = Vector3.zero;
		targetObj.transform.localEulerAngles = Vector3.zero;
	}

	public override void InitTargetsRoundParent()
	{
		_trsTargetParent = anchor.transform;
	}

	protected override void TargetMovType()
	{
		float t_Number = CalMoveTime();
		Cal(t_Number);
	}

	private void Cal(float t)
	{
		center.transform.localEulerAngles = _vtWindRotate * t * movDir;
		t *= movSpeed;
		// Example: with 3 blades, t·movSpeed = 5.5 gives num = 2 and t = 1.5. The fold below then
		// makes t = 0.5, so the anchor sits halfway to blade 2.
		int num = (int)(t / 2f);
		t -= (float)num * 2f;
		num %= bladesPos.Length;
		Vector3 localPosition = bladesPos[num].transform.localPosition;
		// Folding t above 1 makes it rise from 0 to 1 and fall back over each 2 units, so the
		// anchor goes out and returns to the hub.
		if (t > 1f)
		{
			t = 2f - t;
		}
		anchor.transform.localPosition = Vector3.Lerp(Vector3.zero, localPosition, t);
	}

	public override List<CCTargetSubObject> GetTargetLayerObject()
	{
		List<CCTargetSubObject> list = new List<CCTargetSubObject>();
		// Each insert goes at index 0, so the hub entry ends up first and the anchor entry second.
		list.Insert(0, SetUpSubObject(_trsAnchor, m_euTargetMoveStyle, m_strMoveParams));
		string numberPams = $"{_vtWindRotate.x}_{_vtWindRotate.y}_{_vtWindRotate.z}";
		list.Insert(0, SetUpSubObject(center.transform, EuTargetMoveStyle.eu_wind_mill_rotate, numberPams));
		return list;
	}
}
