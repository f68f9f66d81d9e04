/*
 * Finds the "RulesInfo" label on Start and fills it with the localized league rules text.
 */
using UnityEngine;

public class RL_Rules : MonoBehaviour
{
	private UILabel labRules;

	private void Start()
	{
		Transform root = base.transform;
		labRules = ((Component)root.Find("RulesInfo")).GetComponent<UILabel>();
		SetRulesInfo();
	}

	public void SetRulesInfo()
	{
		LanguageUtil.SetText(labRules, "Info_Rank_League_Rules");
	}
}
