/*
 * Shows a short-lived marker where the player tapped during play. Init maps each response type to
 * its child marker, SetClickScreenResponse chooses the type and moves that marker to the tap, and
 * ShowScreenResponse shows it alone and hides it 0.6 s later.
 */
using UnityEngine;
using System.Collections.Generic;
using static State;
using Sniper;

public class PlayScreenResponse : MonoBehaviour {

	private Transform tTurnOpponent;

	private Transform tWaitNetResponse;
	
	private ScreenResponseType SCREEN_RESPONSE_TYPE;
	
	public Dictionary<ScreenResponseType, Transform> map_Tran = new Dictionary<ScreenResponseType, Transform>();

	public void Init () {
		Transform t = transform;

		tTurnOpponent = t.Find("TurnOpponent");

		tWaitNetResponse = t.Find("WaitNetResponse");

		// Dictionary.Add throws on a repeated key, so Init must run once.
		map_Tran.Add(ScreenResponseType.TurnOpponent, tTurnOpponent);

		map_Tran.Add(ScreenResponseType.WaitNetResponse, tWaitNetResponse);
	}
	
	public void SetClickScreenResponse(ScreenResponseType screenResponseType, Vector3 clickPosition){
		SCREEN_RESPONSE_TYPE = screenResponseType;
		Transform tResponse;
		if (map_Tran.TryGetValue(SCREEN_RESPONSE_TYPE, out tResponse)) {
			tResponse.localPosition = clickPosition;
		}
	}

	public void ShowScreenResponse(){
		// Cancelling first restarts the 0.6 s timer on repeated taps instead of letting an older
		// hide cut the new one short.
		CancelInvoke("HideScreenResponse");
		Transform tResponse;
		if (map_Tran.TryGetValue(SCREEN_RESPONSE_TYPE, out tResponse)) {
			BubbleTools.SetActive(tResponse.gameObject, true);
			foreach (Transform t in map_Tran.Values) {
				if(t != tResponse)
					BubbleTools.SetActive(t.gameObject, false);
			}
		}
		// Scheduled even when the type has no marker; the hide then does nothing.
		Invoke("HideScreenResponse", 0.6f);
	}

	public  void HideScreenResponse(){
		Transform tResponse;
		if (map_Tran.TryGetValue(SCREEN_RESPONSE_TYPE, out tResponse)) {
			BubbleTools.SetActive(tResponse.gameObject, false);
		}
	}
}
