using System;
using System.IO;
using UnityEngine;
using Sniper.FileType;

/// <summary>
/// 配置表的放置与读入.
/// 随游戏发布的表格在程序所在目录的 Data/Config 下 (ShippedConfigFolder);
/// UnpackLocalRs (LoadStep.UnpackLocalRs) 把它们放到 persistentDataPath/Config (ConfigFileInfo.LocalPath),
/// LoadFiles (LoadStep.LoadRs, 资源检查之后) 从那里读入 GameData 的 ConfigFileMgr.
/// 这里没有资源服务器, 随游戏发布的表格就是最新的表格.
/// </summary>
public class LoadFileUtil
{
    public static string ShippedConfigFolder = Path.Combine(AppContext.BaseDirectory, "Data", "Config");

    /// <summary>
    /// 把随游戏发布的表格放到 persistentDataPath/Config: 本地没有或内容不同时复制
    /// </summary>
    public static void UnpackLocalRs()
    {
        Directory.CreateDirectory(ConfigFileInfo.LocalFolder);
        for (int i = 0; i < ConfigFileDataMgr.FileNames.Length; i++)
        {
            string name = ConfigFileDataMgr.FileNames[i];
            string shippedPath = Path.Combine(ShippedConfigFolder, name + ConfigFileInfo.Extension);
            if (!File.Exists(shippedPath))
            {
                Debug.LogError("LoadFileUtil no shipped file " + shippedPath);
                continue;
            }
            string localPath = ConfigFileInfo.GetLocalPath(name);
            if (!File.Exists(localPath) || ResourcesMgr.GetFileMd5(localPath) != ResourcesMgr.GetFileMd5(shippedPath))
            {
                File.Copy(shippedPath, localPath, true);
            }
        }
    }

    /// <summary>
    /// 从 persistentDataPath/Config 读入全部表格 (本地缺少的表先从随游戏发布的表格放入)
    /// </summary>
    public static void LoadFiles()
    {
        for (int i = 0; i < ConfigFileDataMgr.FileNames.Length; i++)
        {
            if (!File.Exists(ConfigFileInfo.GetLocalPath(ConfigFileDataMgr.FileNames[i])))
            {
                UnpackLocalRs();
                break;
            }
        }
        GameData.Instance().ConfigFileMgr.LoadFiles();
    }

    /// <summary>
    /// 离线进入游戏: 不经资源检查, 放置并读入随游戏发布的表格
    /// </summary>
    public static void Offline_LoadFiles()
    {
        UnpackLocalRs();
        GameData.Instance().ConfigFileMgr.LoadFiles();
    }
}
