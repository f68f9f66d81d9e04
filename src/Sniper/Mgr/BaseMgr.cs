/*
 * Generic base for managers that creates one shared T with new() on the first read of Instance and
 * returns that same object afterwards. The protected static accessors look up GameData.Instance()
 * or SniperNetWork.Instance on every read and keep no references, so they reflect whatever objects
 * those hold at the moment of the call. Derived managers therefore need those globals to exist
 * before they touch these helpers.
 */
namespace Sniper.Mgr
{
    public class BaseMgr<T> where T : new()
    {
        protected static T instance;

        public static T Instance
        {
            get
            {
                // The first access constructs the instance; there is no lock around this check.
                if (instance == null)
                    instance = new T();
                return instance;
            }

        }

        #region 常用方法封装
        #region PlayerAssetData
        protected static PlayerAssetData Game_PlayerAssetData
        {
            get { return GameData.Instance().PlayerAssetData; }
        }
        #endregion
        #region GameStateMgr
        protected static GameStateMgr Game_GameStateMgr
        {
            get { return GameData.Instance().GameStateManager; }
        }
        #endregion
        #region ConfigFileMgr
        protected static ConfigFileDataMgr Game_ConfigFileMgr
        {
            get { return GameData.Instance().ConfigFileMgr; }
        }
        #endregion
        #region InteractData
        protected static InteractData Game_InteractData
        {
            get { return GameData.Instance().InteractData; }
        }
        #endregion
        #region PlayerComData
        protected static PlayerComData Game_PlayerComData
        {
            get { return GameData.Instance().PlayerComData; }
        }
        #endregion 
        #region NetData
        protected static NetData Game_NetData
        {
            get { return GameData.Instance().NetData; }
        }
        #endregion
        #region SettingData
        protected static SettingData Game_SettingData
        {
            get { return GameData.Instance().SettingData; }
        }
        #endregion
        
        #region NetMgr
        protected static NetMgr m_NetMgr
        {
            get { return SniperNetWork.Instance.NetMgr; }
        }
        #endregion
        #endregion
    }
}
