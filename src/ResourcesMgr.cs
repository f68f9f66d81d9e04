using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Sniper.FileType;

/// <summary>
/// 下载资源的本地状态: 哪些文件需要下载, 已下载的 MD5, 优先级 0/1 (进入游戏前必须下载) 已下载的大小.
/// </summary>
public class ResourcesMgr
{
    public static long alreadyDlSizePriority0_1 = 0;

    private static HashSet<string> downloadedMd5 = new HashSet<string>();

    public static void AddDownloadedMd5(string md5)
    {
        if (!string.IsNullOrEmpty(md5))
        {
            downloadedMd5.Add(md5);
        }
    }

    /// <summary>
    /// 本地文件不存在, 或与给定 MD5 不符时需要下载
    /// </summary>
    public static bool IsFileNeedDownload(string localPath, string md5)
    {
        if (!File.Exists(localPath))
        {
            return true;
        }
        if (string.IsNullOrEmpty(md5) || downloadedMd5.Contains(md5))
        {
            return false;
        }
        if (GetFileMd5(localPath) == md5)
        {
            downloadedMd5.Add(md5);
            return false;
        }
        return true;
    }

    public static string GetFileMd5(string path)
    {
        using (MD5 md5 = MD5.Create())
        {
            using (FileStream stream = File.OpenRead(path))
            {
                byte[] hash = md5.ComputeHash(stream);
                return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
            }
        }
    }

    /// <summary>
    /// 下载优先级 0/1 中需要下载的资源 (LoadStep.DownLoadRs), 全部结束后调用 onFinish
    /// </summary>
    public static void DownloadRs_Priority_0_1(Action onFinish)
    {
        List<CompressedFileInfo> files = ClientRsInfoCfgData.GetNeedDlRs_Priority_0_1();
        alreadyDlSizePriority0_1 = 0;
        if (files.Count == 0)
        {
            if (onFinish != null)
            {
                onFinish();
            }
            return;
        }
        ResDownloader downloader = ResDownloader.GetOrCreate();
        int remaining = files.Count;
        for (int i = 0; i < files.Count; i++)
        {
            CompressedFileInfo fileInfo = files[i];
            ResDownloadTask task = new ResDownloadTask(fileInfo);
            task.onFinish = delegate (bool succeed)
            {
                if (succeed)
                {
                    alreadyDlSizePriority0_1 += fileInfo.Size;
                }
                remaining--;
                if (remaining == 0 && onFinish != null)
                {
                    onFinish();
                }
            };
            downloader.AddDownloadTask(task);
        }
    }
}
