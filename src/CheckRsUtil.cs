using System.Collections.Generic;
using Sniper.Mgr;
using Sniper.ProtoBuf;

/// <summary>
/// 资源与版本检查的应答: 记下服务器的资源下载列表 (本地已是最新时为空或 MD5 都相符),
/// 然后进入版本提示 (VersionMgr: 无新版本时检查结束, 有新版本时弹出更新界面).
/// 列表中需要下载的资源由 LoadStep.DownLoadRs (ResourcesMgr.DownloadRs_Priority_0_1) 下载.
/// </summary>
public class CheckRsUtil
{
    public static void HandleCheckRsResponse(CCCheckRsAndVersionResponse response)
    {
        List<DlListRsInfo> list = new List<DlListRsInfo>();
        foreach (CCRsInfo rsInfo in response.RsInfoList)
        {
            list.Add(new DlListRsInfo(rsInfo.Name, rsInfo.Md5, rsInfo.Size, rsInfo.Priority));
        }
        ClientRsInfoCfgData.SetData(list);

        VersionMgr.Instance.CheckUpgradeVersionTip();
    }
}
