using System.Collections.Generic;
using Sniper.FileType;

/// <summary>
/// 下载列表中的一个资源: 名字 (也是资源 id), MD5, 大小, 下载优先级 (State.DlPriority)
/// </summary>
public class DlListRsInfo
{
    public string m_Name;
    public string m_MD5;
    public long m_Size;
    public int m_Priority;

    public DlListRsInfo(string name, string md5, long size, int priority)
    {
        m_Name = name;
        m_MD5 = md5;
        m_Size = size;
        m_Priority = priority;
    }
}

/// <summary>
/// 客户端的资源下载列表, 由资源检查的应答 (CheckRsUtil) 给出
/// </summary>
public class ClientRsInfoCfgData
{
    private static Dictionary<string, DlListRsInfo> dict = new Dictionary<string, DlListRsInfo>();

    public static void SetData(List<DlListRsInfo> list)
    {
        dict = new Dictionary<string, DlListRsInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            dict[list[i].m_Name] = list[i];
        }
    }

    /// <summary>
    /// 下载列表中没有这个资源时为 null
    /// </summary>
    public static DlListRsInfo GetData(string resId)
    {
        DlListRsInfo info;
        if (resId != null && dict.TryGetValue(resId, out info))
        {
            return info;
        }
        return null;
    }

    public static CompressedFileInfo GetCompressedFileInfo(DlListRsInfo dlListRsInfo)
    {
        if (dlListRsInfo == null)
        {
            return null;
        }
        return new CompressedFileInfo(dlListRsInfo.m_Name, dlListRsInfo.m_MD5, dlListRsInfo.m_Size, dlListRsInfo.m_Priority);
    }

    /// <summary>
    /// 进入游戏前必须下载 (优先级 0/1) 而本地没有的资源
    /// </summary>
    public static List<CompressedFileInfo> GetNeedDlRs_Priority_0_1()
    {
        List<CompressedFileInfo> list = new List<CompressedFileInfo>();
        foreach (DlListRsInfo info in dict.Values)
        {
            if (info.m_Priority > (int)State.DlPriority.dl_priority_1)
            {
                continue;
            }
            CompressedFileInfo fileInfo = GetCompressedFileInfo(info);
            if (ResourcesMgr.IsFileNeedDownload(fileInfo.LocalPath, fileInfo.MD5))
            {
                list.Add(fileInfo);
            }
        }
        return list;
    }

    public static long GetTotalNeedDlRsSize_Priority_0_1()
    {
        long size = 0;
        List<CompressedFileInfo> list = GetNeedDlRs_Priority_0_1();
        for (int i = 0; i < list.Count; i++)
        {
            size += list[i].Size;
        }
        return size;
    }
}
