/*
 * Shows a label text followed by a whole-second countdown toward a server timestamp.
 */
using UnityEngine;

public class UIBattleSceneWaittingGameStart : MonoBehaviour
{
	private UILabel _labContent;
	private string _strContent;
	private float _fRemainSec;

	void Awake()
	{
		Transform trans = transform.Find("Adapte_S/Container/Floor/Label");
		_labContent = trans.GetComponent<UILabel>();
	}

	void Update()
	{
		if (_fRemainSec > 0)
		{
			_fRemainSec -= Time.deltaTime;
			_labContent.text = string.Format("{0}{1}s", _strContent, (int)_fRemainSec);
		}
	}

    public void SetContent(string content, long time_stamp = 0)
	{
        _strContent = content;
		if (time_stamp > 0) {
			// Converts milliseconds to seconds: a stamp 5500 ms ahead gives 5.5, shown as "5s"
			// because the int cast truncates. A zero stamp leaves the previous countdown running.
			_fRemainSec = (time_stamp - TimeUtil.CurrentTimeMills_Server())/1000.0f;
		}
	}
}
