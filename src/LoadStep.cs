/// <summary>
/// 加载步骤: the loading screen's steps (UILoadingLogic.SetLoadStep), in the order NetSM runs them
/// </summary>
public enum LoadStep
{
    None,
    UnpackLocalRs,
    Connect,
    CheckRsAndVersion,
    DownLoadRs,
    LoadRs,
    CreateAccount,
    Login,
    CheckRequire,
    LoadScene,
}

/// <summary>
/// 加载类型: what the loading scene does when it opens
/// </summary>
public enum LoadType
{
    StartGame,
    LoadMainScene,
    LoadGameScene,
    ReloadGame,
}
