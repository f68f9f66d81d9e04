/*
 * Stores the server version and client upgrade state from a version message, then either finishes
 * the check state or opens the version-update panel.
 */
namespace Sniper
{
  namespace Mgr
  {
    public class VersionMgr : BaseMgr<VersionMgr>
    {
      public State.ClientUpgradeState client_upgrade_state;
      public string server_version = string.Empty;

      public VersionMgr() : base()
      {
      }

      public void Handle_VersionInf(ProtoBuf.CCVersionInf ccVersionInf)
      {
        server_version = ccVersionInf.ServerVersion;
        client_upgrade_state = (State.ClientUpgradeState) ccVersionInf.ClientUpgradeState;
      }

      public void CheckUpgradeVersionTip()
      {
        // The upgrade-tip step is set first. For either update state it stays there while the
        // panel shows; states outside the switch change nothing further.
        NetSM.checkRsState.SetIn_UpgradeTip();
        switch(client_upgrade_state)
        {
          case State.ClientUpgradeState.cv_state_noraml:
            NetSM.checkRsState.SetIn_Finish();
          break;
          case State.ClientUpgradeState.cv_state_update_no_force:
          case State.ClientUpgradeState.cv_state_update_force:
            if(null != UIMgr.Instance)
            {
              UIMgr.Instance.EnablePanel(UIMgr.UIPanelType.UIVersionUpdate, UIMgr.UIPanelMode.SubPanel_Cache);
            }
            break;
        }
      }
    }
  }
}
