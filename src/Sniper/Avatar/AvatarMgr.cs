using Sniper.Mgr;

namespace Sniper.Avatar
{
    /// <summary>
    /// 本地头像管理器: 头像 id 与头像图集中精灵名的互换, 以及随机头像 (匹配界面的模拟玩家)
    /// 精灵名为 AvatarNodeSc.AvatarSpritePrefix 后接头像 id, 例如 Avatar_3
    /// </summary>
    public class AvatarMgr : BaseMgr<AvatarMgr>
    {
        /// <summary> 本地头像的个数, id 为 0 到 Avatar_Count - 1 </summary>
        public const int Avatar_Count = 8;

        /// <summary>
        /// 头像 id 对应的精灵名
        /// </summary>
        public string GetAvatarNameOfId(int avatarId)
        {
            return AvatarNodeSc.AvatarSpritePrefix + avatarId;
        }

        /// <summary>
        /// 精灵名对应的头像 id, 不是头像精灵名时为默认头像 0
        /// </summary>
        public int GetAvatarIdOfName(string avatarName)
        {
            int avatarId;
            if (!string.IsNullOrEmpty(avatarName)
                && avatarName.StartsWith(AvatarNodeSc.AvatarSpritePrefix)
                && int.TryParse(avatarName.Substring(AvatarNodeSc.AvatarSpritePrefix.Length), out avatarId))
            {
                return avatarId;
            }
            return 0;
        }

        /// <summary>
        /// 随机一个本地头像 id
        /// </summary>
        public int RandomAvatarId()
        {
            return UnityEngine.Random.Range(0, Avatar_Count);
        }
    }
}
