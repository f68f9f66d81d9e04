using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Sniper.FileType;

/// <summary>
/// 一个资源下载任务
/// </summary>
public class ResDownloadTask
{
    public CompressedFileInfo fileInfo;
    public Action<bool> onFinish;

    public ResDownloadTask(CompressedFileInfo fileInfo)
    {
        this.fileInfo = fileInfo;
    }

    public virtual void OnFinish(bool succeed)
    {
        if (succeed)
        {
            ResourcesMgr.AddDownloadedMd5(fileInfo.MD5);
        }
        if (onFinish != null)
        {
            onFinish(succeed);
        }
    }
}

/// <summary>
/// 促销资源的下载任务: 完成后记为已下载
/// </summary>
public class PrmtDownloadTask : ResDownloadTask
{
    public PrmtDownloadTask(CompressedFileInfo fileInfo) : base(fileInfo)
    {
    }

    public override void OnFinish(bool succeed)
    {
        if (succeed)
        {
            PrmtInfoUtil.SetHasDownloaded(fileInfo.MD5);
        }
        base.OnFinish(succeed);
    }
}

/// <summary>
/// 资源下载器, 每帧完成一个任务.
/// 这里没有资源服务器: 文件已在本地 (LocalPath) 的任务直接完成; 否则从随游戏发布的资源目录
/// (程序所在目录的 Data/Rs) 复制, 那里也没有时任务失败.
/// </summary>
public class ResDownloader : SingletonDontDestoryUnity<ResDownloader>
{
    public static string ShippedRsFolder = Path.Combine(AppContext.BaseDirectory, "Data", "Rs");

    private List<ResDownloadTask> tasks = new List<ResDownloadTask>();

    public static ResDownloader GetOrCreate()
    {
        if (Instance == null)
        {
            new GameObject("ResDownloader").AddComponent<ResDownloader>();
        }
        return Instance;
    }

    public bool HasDownloadTask(ResDownloadTask task)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].fileInfo.LocalPath == task.fileInfo.LocalPath)
            {
                return true;
            }
        }
        return false;
    }

    public void AddDownloadTask(ResDownloadTask task)
    {
        tasks.Add(task);
    }

    public bool IsDownloading(string md5)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].fileInfo.MD5 == md5)
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        if (tasks.Count == 0)
        {
            return;
        }
        ResDownloadTask task = tasks[0];
        tasks.RemoveAt(0);
        task.OnFinish(Download(task.fileInfo));
    }

    private bool Download(CompressedFileInfo fileInfo)
    {
        if (!ResourcesMgr.IsFileNeedDownload(fileInfo.LocalPath, fileInfo.MD5))
        {
            return true;
        }
        string shippedPath = Path.Combine(ShippedRsFolder, fileInfo.Name);
        if (!File.Exists(shippedPath))
        {
            Debug.LogError("ResDownloader no source for " + fileInfo.Name);
            return false;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(fileInfo.LocalPath));
        File.Copy(shippedPath, fileInfo.LocalPath, true);
        return !ResourcesMgr.IsFileNeedDownload(fileInfo.LocalPath, fileInfo.MD5);
    }
}
