using Sniper.FileType.ConfigItem;
using UnityEngine;

/// <summary>
/// Builds each round from config. It loads the prefab and material named there and places the round
/// under its matching centerRound slot.
/// </summary>
public class RoundTargets : TargetBase
{
	public Transform[] centerRound;

	protected override void GenerateRound()
	{
		// centerRound, centerPosList and centerEulerList must be at least as long as roundIDList,
		// since all of them share the index i.
		for (int i = 0; i < roundIDList.Count; i++)
		{
			// The dictionary indexer throws if a round ID has no config entry.
			RoundCfgItem roundCfgItem = GameData.Instance().ConfigFileMgr.RoundCfg.Dict[roundIDList[i]];
			GameObject gameObject = AssetsFileDataMgr.LoadPfb("Round_" + roundCfgItem.m_Name);
			gameObject.name = roundCfgItem.m_Name;
			gameObject.transform.SetParent(centerRound[i]);
			gameObject.transform.localPosition = centerPosList[i];
			gameObject.transform.localEulerAngles = centerEulerList[i];
			roundObjList.Add(gameObject);
			int matId = roundCfgItem.m_MatId;
			string matName = GameData.Instance().ConfigFileMgr.MaterialCfg.Dict[matId].m_Name;
			Material material = AssetsFileDataMgr.LoadMat(matName);
			gameObject.GetComponent<MeshRenderer>().material = material;
		}
	}
}
