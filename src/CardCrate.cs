/*
 * Declares the state sets that crate cards built on CardItem switch between.
 */
using Sniper;
using UnityEngine;

public class CardCrate : CardItem
{
	public enum AccWinState
	{
		None = -1,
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
