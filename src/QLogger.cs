/*
 * Declares three callback delegates, one of them passing a sku id string.
 */
using UnityEngine;

public delegate void OnFullSCreenExitClosedListener();

public delegate void OnUnityAdsCallBackListener();

public delegate void OnPurcasePackageSuccess(string skuId);
