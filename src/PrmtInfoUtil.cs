/*
 * Checks whether the resource files a promotion gift package depends on are on disk, and queues
 * the missing ones with the downloader. DownloadAllPrmtRs runs at most once an hour, gated by the
 * shared static timestamp. It gathers items from both gift-package config tables, sorts them by
 * ascending download priority and collects each valid item's missing dependency files. It then
 * adds one download task per file unless the downloader already reports that task. IsPrmtRsReady
 * and AddToDownloadQueue resolve resource ids the same way, and both ask IsPrmtRsDownloaded
 * whether a file still needs fetching.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using Sniper.Mgr;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 促销相关加载资源的优先级列表, 加入到优先下载域优先级列表
/// </summary>
public class PrmtInfoUtil{

	public const int ui_type_multi_rewards = 1;
	public const int ui_type_gold = 0;
	public const int ui_type_one_img = 2;
	public const int entrance_type_icon = 1;
	public const int entrance_type_no_icon = 0;

	/// <summary>
	/// Starts at -1 so the first DownloadAllPrmtRs call always passes the one-hour check.
	/// </summary>
	public static long lastCheckDownAllPrmt = -1;

	private static ConfigFileDataMgr Game_ConfigFileMgr{
		get{
			return GameData.Instance().ConfigFileMgr;
		}
	}

	public static Texture GetPrmtBgTexture(string zipRsName)
	{
		string texturePath = Sniper.FileType.TextureFileInfo.GetDecompressPath(zipRsName);
		// Loads from the path with the archive suffix stripped, e.g. "bg__tex.zip" becomes
		// "bg__tex".
		string assetSrcFilePath = zipRsName.Replace("__tex.zip", "__tex");
		Texture bgTex = AssetsFileDataMgr.LoadTex(assetSrcFilePath);
		return bgTex;
	}

	public static GameObject GetPrmBgParticle(string zipRsName)
	{
		string texturePath = Sniper.FileType.PrefabFileInfo.GetDecompressPath(zipRsName);
		// Same suffix stripping as the texture loader, for "__pfb.zip" prefab archives.
		string assetSrcFilePath = zipRsName.Replace("__pfb.zip", "__pfb");
		GameObject bgParticle = AssetsFileDataMgr.LoadPfb(assetSrcFilePath);
		return bgParticle;
	}

	/// <summary>
	/// 判断促销是否下载完资源
	/// </summary>
	public static bool IsPrmtRsReady(GiftPkgCfgItem giftPkgCfgItem)
	{
		// A missing config item counts as not ready.
		if (giftPkgCfgItem == null)
			return false;

		bool isDownloadFinish = true;

		BetterList<string> depsList = giftPkgCfgItem.m_RsDepsList;
		for (int i = 0; i < depsList.size; i ++)
		{
			string resId = depsList[i];
			DlListRsInfo dlListRsInfo = ClientRsInfoCfgData.GetData(resId);
			// Ids with no resource info entry are skipped, so they never block readiness.
			if (dlListRsInfo != null)
			{
				CompressedFileInfo compressedFileInfo = ClientRsInfoCfgData.GetCompressedFileInfo(dlListRsInfo);
				// Stops at the first file still missing or still downloading; one such file makes
				// the package not ready.
				if (!IsPrmtRsDownloaded(compressedFileInfo.LocalPath, compressedFileInfo.MD5)){
					isDownloadFinish = false;
					break;
				}
			}
		}

		return isDownloadFinish;
	}

	public static void DownloadAllPrmtRs()
	{
		// 3600000 ms is one hour; calls within an hour of the last accepted call do nothing.
		if (TimeUtil.CurrentTimeMills() - lastCheckDownAllPrmt <= 3600000)
			return;

		Debug.Log("PrmtInfo DownloadAllPrmtRs");
		// The timestamp is set before any queueing, so the next hour is blocked even if nothing
		// needed downloading.
		lastCheckDownAllPrmt = TimeUtil.CurrentTimeMills();

		BetterList<GiftPkgCfgItem> datas = new BetterList<GiftPkgCfgItem>();
		foreach (int id in Game_ConfigFileMgr.ComPmtGiftPkgCfg.Dict.Keys)
		{
			datas.Add(Game_ConfigFileMgr.ComPmtGiftPkgCfg.Dict[id]);
		}
		foreach (int id in Game_ConfigFileMgr.TriggerGiftPkgCfg.Dict.Keys)
		{
			datas.Add(Game_ConfigFileMgr.TriggerGiftPkgCfg.Dict[id]);
		}
		// Lower m_DlPriority values come first, so their files enter the queue and the downloader
		// earlier.
		datas.Sort(PrmtBaseDataSortFunc);

		List<CompressedFileInfo> dlQueue  = new List<CompressedFileInfo>();
		for (int i = 0; i < datas.size; i ++)
		{
			GiftPkgCfgItem giftPkgCfgItem = datas[i];
			// Only items with m_Valid equal to 1 contribute files.
			if (giftPkgCfgItem.m_Valid != 1)
				continue;
			AddToDownloadQueue(dlQueue, giftPkgCfgItem.m_RsDepsList);
		}

		for (int i = 0; i < dlQueue.Count; i ++)
		{
			PrmtDownloadTask task = new PrmtDownloadTask(dlQueue[i]);
			// Skips a task the downloader already reports, so repeated runs do not stack the same
			// file.
			if (!SingletonDontDestoryUnity<ResDownloader>.Instance.HasDownloadTask(task))
			{
				SingletonDontDestoryUnity<ResDownloader>.Instance.AddDownloadTask(task);
			}
		}

	}

	private static void AddToDownloadQueue(List<CompressedFileInfo> dlQueue, BetterList<string> rsDepslist)
	{
		if (rsDepslist != null && rsDepslist.size > 0)
		{
			for (int i = 0; i < rsDepslist.size; i ++)
			{
				string resId = rsDepslist[i];
				DlListRsInfo dlListRsInfo = ClientRsInfoCfgData.GetData(resId);
				if (dlListRsInfo != null)
				{
					CompressedFileInfo compressedFileInfo = ClientRsInfoCfgData.GetCompressedFileInfo(dlListRsInfo);
					// A null compressed-file entry is skipped here, unlike in IsPrmtRsReady.
					if (compressedFileInfo != null && !IsPrmtRsDownloaded(compressedFileInfo.LocalPath, compressedFileInfo.MD5))
					{
						dlQueue.Add(compressedFileInfo);
					}
				}
			}
		}
	}

	public static bool IsPrmtRsDownloaded(string zipLocalPath, string md5)
	{
		// A file in progress counts as not downloaded, so IsPrmtRsReady reports false until the
		// download finishes.
		if (SingletonDontDestoryUnity<ResDownloader>.Instance.IsDownloading(md5)){
			return false;
		}
		if (ResourcesMgr.IsFileNeedDownload(zipLocalPath, md5)){
			return false;
		}
		return true;
	}

	public static void SetHasDownloaded(string md5)
	{
		ResourcesMgr.AddDownloadedMd5(md5);
	}

	/// <summary>
	/// 促销资源基本数据排序函数(下载优先级由小到大)
	/// </summary>

	public static int PrmtBaseDataSortFunc(GiftPkgCfgItem leftData, GiftPkgCfgItem rightData)
	{
		// Ascending comparator: e.g. priorities 1 and 3 give -1, so priority 1 sorts first; equal
		// priorities give 0.
		if (leftData.m_DlPriority < rightData.m_DlPriority) {
			return -1;
		}

		if (leftData.m_DlPriority > rightData.m_DlPriority) {
			return 1;
		}

		return 0;
	}
}
