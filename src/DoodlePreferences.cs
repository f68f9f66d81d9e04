/*
 * Keeps a sale deadline, an on-sale purchase count and a coin balance in static fields, loaded
 * from PlayerPrefs once by init and written back on each change. Every accessor except
 * GetTimeOnSaleLeft runs init first if it has not yet run. On first launch the deadline is set two
 * days ahead and saved; later launches reload it, or start a fresh two-day deadline if the stored
 * text fails to parse.
 */
using System;
using UnityEngine;

public class DoodlePreferences
{
	private static int userCoins = 0;

	public static long GetTimeOnSaleLeft()
	{
		// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; the result goes
		// negative once the deadline passes, and timeOnSale is only loaded by init.
		return (DoodlePreferences.timeOnSale - DateTime.Now.Ticks) / 10000000L; // -> sec
	}

	public static void init()
	{
		if (DoodlePreferences.initiliazed)
		{
			return;
		}
		DoodlePreferences.initiliazed = true;
		DoodlePreferences.isFirstOpen = (PlayerPrefs.GetInt("firstOpen", 1) == 1);
		if (DoodlePreferences.isFirstOpen)
		{
			DoodlePreferences.timeOnSale = DateTime.Now.Ticks + DoodlePreferences.DAY * 2L;
			// Saved as a string because PlayerPrefs has no setter for a long.
			PlayerPrefs.SetString("timeOnSale", DoodlePreferences.timeOnSale.ToString());
			PlayerPrefs.SetInt("firstOpen", 0);
		}
		else
		{
			try
			{
				DoodlePreferences.timeOnSale = long.Parse(PlayerPrefs.GetString("timeOnSale"));
			}
			catch (Exception ex)
			{
				Debug.Log(ex.StackTrace);
				DoodlePreferences.timeOnSale = DateTime.Now.Ticks + DoodlePreferences.DAY * 2L;
				PlayerPrefs.SetString("timeOnSale", DoodlePreferences.timeOnSale.ToString());
			}
		}
		DoodlePreferences.OnSaleBuyCount = PlayerPrefs.GetInt("OnSaleBuyCount", 0);
		DoodlePreferences.userCoins = PlayerPrefs.GetInt("UserCoins", 0);
	}

	public static int GetOnSaleBuyCount()
	{
		if (!DoodlePreferences.initiliazed)
		{
			DoodlePreferences.init();
		}
		return DoodlePreferences.OnSaleBuyCount;
	}

	public static void SetOnSaleBuyCount(int count)
	{
		if (!DoodlePreferences.initiliazed)
		{
			DoodlePreferences.init();
		}
		DoodlePreferences.OnSaleBuyCount = count;
		PlayerPrefs.SetInt("OnSaleBuyCount", DoodlePreferences.OnSaleBuyCount);
	}

	public static void AddCoins(int coins)
	{
		if (!DoodlePreferences.initiliazed)
		{
			DoodlePreferences.init();
		}
		DoodlePreferences.userCoins += coins;
		PlayerPrefs.SetInt("UserCoins", DoodlePreferences.userCoins);
	}

	public static int GetUserCoins()
	{
		if (!DoodlePreferences.initiliazed)
		{
			DoodlePreferences.init();
		}
		return DoodlePreferences.userCoins;
	}

	public static void SaveCoins()
	{
		if (!DoodlePreferences.initiliazed)
		{
			DoodlePreferences.init();
		}
		PlayerPrefs.SetInt("UserCoins", DoodlePreferences.userCoins);
	}

	/// <summary>
	/// Ticks in one day: 24 × 3600 × 10,000,000.
	/// </summary>
	public const long DAY = 864000000000L;

	private static bool initiliazed;

	public static bool isFirstOpen;

	private static long timeOnSale;

	private static int OnSaleBuyCount;
}
