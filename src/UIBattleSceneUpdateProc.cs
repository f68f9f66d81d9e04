/*
 * Animates the attached UILabel as a waiting message with one to three trailing dots; dura grows
 * at twice real time, so the dot count changes every half second.
 */
using UnityEngine;

public class UIBattleSceneUpdateProc : MonoBehaviour
{
	private UILabel _lab;
	private string content;
    private float _fBeginT;
	private float dura = 0;

	void Awake()
	{
        _lab = gameObject.GetComponent<UILabel>();
		content = "Waitting server response";
	}

	void Update()
	{
		dura += Time.deltaTime * 2;
		switch ((int)dura % 3)
		{
		case 0:
			_lab.text = content + ".";
			break;
		case 1:
			_lab.text = content + "..";
			break;
		default:
			_lab.text = content + "...";
			break;
		}
	}
}
