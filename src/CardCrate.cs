using Sniper;
using UnityEngine;

public class CardCrate : CardItem
{
	public enum AccWinState
	{
		Loading,
		RefreshWaitting,
		Collecting,
		CanOpen
	}

	public enum FreeSupplyState
	{
		Loading,
		Waitting,
		CanOpen
	}
}
