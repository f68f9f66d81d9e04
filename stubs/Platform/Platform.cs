// Stand-in for the phone's native services (the Android/iOS plugin the game calls as Platform):
// device info, client version, billing, Unity Ads, Facebook link, local notifications, Flurry analytics,
// rating and store upgrade. Nothing here reaches a store, an ad network or Facebook:
// billing answers unpaid, ads are never ready and a Facebook link never signs in; the other calls are logged.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

public class Platform
{
    private static Platform instance;

    public static Platform Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Platform();
            }
            return instance;
        }
    }

    #region settings a test may change
    /// <summary> The client version: the SNIPER_CLIENT_VERSION environment variable, else 1.1.1 </summary>
    public static string ClientVersion = Environment.GetEnvironmentVariable("SNIPER_CLIENT_VERSION") ?? "1.1.1";
    #endregion

    #region device
    public static string GetClientVersion()
    {
        return ClientVersion;
    }

    public static string GetCountry()
    {
        string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
        // a machine without a region set reports the invariant region
        return country == "IV" ? "US" : country;
    }

    /// <summary> This machine's PlatformID </summary>
    public static int GetOsType()
    {
        return (int)Environment.OSVersion.Platform;
    }

    /// <summary> This machine's OS major version </summary>
    public static int GetVersionSdk()
    {
        return Environment.OSVersion.Version.Major;
    }

    public static string GetPhoneModel()
    {
        return Environment.MachineName;
    }

    public static string GetManufacturer()
    {
        return RuntimeInformation.OSDescription;
    }
    #endregion

    #region billing
    public static void CreateBilling(string skuArray)
    {
        Debug.Log("[Platform] CreateBilling " + skuArray);
    }

    /// <summary> Buys a sku: never paid, so the game is never handed a purchase to certify </summary>
    public static void Billing(string sku)
    {
        Debug.Log("[Platform] Billing " + sku + ": not paid");
    }

    public static void CheckHasPurchaseNeedCertify()
    {
        Debug.Log("[Platform] CheckHasPurchaseNeedCertify: none");
    }

    public static void PurchaseCertifySucess(string productId)
    {
        Debug.Log("[Platform] PurchaseCertifySucess " + productId);
    }
    #endregion

    #region Unity Ads
    /// <summary> No video ad is ever ready </summary>
    public static bool IsUnityAdsReady()
    {
        return false;
    }

    public static void ShowUnityAds()
    {
        Debug.Log("[Platform] ShowUnityAds: not ready");
    }

    /// <summary> The listener of a watched ad: never called, no ad is ever shown </summary>
    public void RegisterOnUnityAdsCallBackListener(Action listener)
    {
    }

    public void ClearOnUnityAdsCallBackListener()
    {
    }
    #endregion

    #region Facebook
    /// <summary> Links a Facebook account: callback(signedIn, facebookId, token); never signed in </summary>
    public static void FacebookLink(Action<bool, string, string> callback)
    {
        Debug.Log("[Platform] FacebookLink: not signed in");
        if (callback != null)
        {
            callback(false, string.Empty, string.Empty);
        }
    }
    #endregion

    #region notifications, analytics, store
    /// <summary> Schedules the local notifications ("textId,timeMs#..."); null clears them </summary>
    public static void SetNotificationAlarm(string notificationInfo)
    {
        Debug.Log("[Platform] SetNotificationAlarm " + (notificationInfo ?? "(clear)"));
    }

    public static void SetNotificationStatus(bool isOn)
    {
        Debug.Log("[Platform] SetNotificationStatus " + isOn);
    }

    public static void FlurryLogEventMap(string titleID, string nameID, string value)
    {
        Debug.Log("[Platform] Flurry " + titleID + "/" + nameID + "/" + value);
    }

    public static void Rating()
    {
        Debug.Log("[Platform] Rating");
    }

    public static void UpgradeClientVersion()
    {
        Debug.Log("[Platform] UpgradeClientVersion");
    }
    #endregion
}
