using UnityEngine;
using System.Collections.Generic;
using Sniper.FileType;
using Sniper.FileType.ConfigItem;

/// <summary>
/// 角色 (预制体名, 头, 手套, 身体的材质)
/// </summary>
public class RoleCfg : ConfigTable<RoleCfgItem>
{
}

/// <summary>
/// 图片 (精灵名或贴图名)
/// </summary>
public class PictureCfg : ConfigTable<PictureCfgItem>
{
}

/// <summary>
/// 模型 (预制体名)
/// </summary>
public class ModelCfg : ConfigTable<ModelCfgItem>
{
}
