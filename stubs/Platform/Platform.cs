// Stand-in for the phone's native services (the Android/iOS plugin the game calls as Platform):
// device info, client version, billing, Unity Ads, Facebook link, local notifications, Flurry analytics,
// rating and store upgrade. Nothing here reaches a store, an ad network or Facebook:
// billing answers unpaid, ads are never ready and a Facebook link never signs in, unless a test's own call
// sets PurchasePaid, UnityAdsReady or FacebookAccountId; the other calls are logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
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

    /// <summary> Whether a purchase is paid: false unless a test sets it </summary>
    public static bool PurchasePaid = false;

    /// <summary> Whether a video ad is ready: false unless a test sets it </summary>
    public static bool UnityAdsReady = false;

    /// <summary> The Facebook account a link signs in with: none unless a test sets it </summary>
    public static string FacebookAccountId = null;
    public static string FacebookToken = null;
    #endregion

    /// <summary> Paid purchases the game has not yet certified (PurchaseCertifySucess consumes them) </summary>
    public static readonly List<string> PendingPurchases = new List<string>();

    private const string PackageName = "com.sniper.standin";

    private Action onUnityAdsCallBack;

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

    /// <summary>
    /// Buys a sku. Unpaid unless a test set PurchasePaid; a paid purchase is handed to the game as the store's
    /// answer (Sniper.Mgr.DealMgr.CertifyPurchase) and stays pending until the game certifies it.
    /// </summary>
    public static void Billing(string sku)
    {
        if (!PurchasePaid)
        {
            Debug.Log("[Platform] Billing " + sku + ": not paid");
            return;
        }
        Debug.Log("[Platform] Billing " + sku + ": paid");
        PendingPurchases.Add(sku);
        DeliverPurchase(sku);
    }

    /// <summary> Hands the purchases not yet certified to the game again </summary>
    public static void CheckHasPurchaseNeedCertify()
    {
        Debug.Log("[Platform] CheckHasPurchaseNeedCertify: " + PendingPurchases.Count);
        foreach (string sku in PendingPurchases.ToArray())
        {
            DeliverPurchase(sku);
        }
    }

    /// <summary> The server certified the purchase: consume it </summary>
    public static void PurchaseCertifySucess(string productId)
    {
        Debug.Log("[Platform] PurchaseCertifySucess " + productId);
        PendingPurchases.Remove(productId);
    }

    private static void DeliverPurchase(string sku)
    {
        // the native plugin calls back into the game by name
        Type dealMgr = FindGameType("Sniper.Mgr.DealMgr");
        MethodInfo certify = dealMgr == null ? null : dealMgr.GetMethod("CertifyPurchase", BindingFlags.Public | BindingFlags.Static);
        if (certify == null)
        {
            Debug.LogError("[Platform] no DealMgr.CertifyPurchase to answer the purchase of " + sku);
            return;
        }
        certify.Invoke(null, new object[] { sku, PackageName, "standin-token-" + sku, string.Empty });
    }

    private static Type FindGameType(string fullName)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type type = assembly.GetType(fullName);
            if (type != null)
            {
                return type;
            }
        }
        return null;
    }
    #endregion

    #region Unity Ads
    public static bool IsUnityAdsReady()
    {
        return UnityAdsReady;
    }

    /// <summary> Shows a video ad; when one is ready it is watched to the end and the listener is called </summary>
    public static void ShowUnityAds()
    {
        if (!UnityAdsReady)
        {
            Debug.Log("[Platform] ShowUnityAds: not ready");
            return;
        }
        Debug.Log("[Platform] ShowUnityAds: watched");
        if (Instance.onUnityAdsCallBack != null)
        {
            Instance.onUnityAdsCallBack();
        }
    }

    public void RegisterOnUnityAdsCallBackListener(Action listener)
    {
        onUnityAdsCallBack += listener;
    }

    public void ClearOnUnityAdsCallBackListener()
    {
        onUnityAdsCallBack = null;
    }
    #endregion

    #region Facebook
    /// <summary>
    /// Links a Facebook account: callback(signedIn, facebookId, token). Not signed in unless a test set FacebookAccountId.
    /// </summary>
    public static void FacebookLink(Action<bool, string, string> callback)
    {
        bool signedIn = !string.IsNullOrEmpty(FacebookAccountId);
        Debug.Log("[Platform] FacebookLink: " + (signedIn ? "signed in " + FacebookAccountId : "not signed in"));
        if (callback != null)
        {
            callback(signedIn, signedIn ? FacebookAccountId : string.Empty, signedIn ? (FacebookToken ?? string.Empty) : string.Empty);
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
