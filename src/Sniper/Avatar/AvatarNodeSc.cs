using UnityEngine;
using Sniper.FileType.UserItem;
using Sniper.ProtoBuf;

namespace Sniper.Avatar
{
    /// <summary>
    /// 玩家头像: 本地头像(图集中的精灵)或绑定 Facebook 的玩家头像贴图, 以及头像框
    /// 子节点: Avatar (UISprite), PlayerTex (Facebook 头像贴图), Frame (头像框)
    /// </summary>
    public class AvatarNodeSc : MonoBehaviour
    {
        /// <summary> 本地头像精灵名的前缀, 后接头像 id </summary>
        public const string AvatarSpritePrefix = "Avatar_";

        public string m_Id;
        public string m_SocialId;
        public int m_AvatarId;
        public AvatarMode m_AvatarMode = AvatarMode.Local;

        private UISprite sprAvatar;
        private GameObject gPlayerTex;
        private GameObject gFrame;
        private bool enablePlayerTex = true;
        private bool isInit;

        void Init()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            Transform trs = transform.Find("Avatar");
            if (null != trs)
            {
                sprAvatar = trs.GetComponent<UISprite>();
            }
            trs = transform.Find("PlayerTex");
            if (null != trs)
            {
                gPlayerTex = trs.gameObject;
            }
            trs = transform.Find("Frame");
            if (null != trs)
            {
                gFrame = trs.gameObject;
            }
        }

        public void UpdateInfo(UserBaseItem baseItem, bool isShow)
        {
            UpdateInfo(baseItem.m_Id, baseItem.GetRealSocialId(), baseItem.m_AvatarId, baseItem.IsBindFackbook(), isShow);
        }

        public void UpdateInfo(SimpleUserData userData, bool isShow)
        {
            UpdateInfo(userData.m_Id, userData.m_SocialId, userData.m_AvatarId, !string.IsNullOrEmpty(userData.m_SocialId), isShow);
        }

        public void UpdateInfo(CCBaseData baseData, bool isShow)
        {
            UpdateInfo(new UserBaseItem(baseData), isShow);
        }

        /// <summary>
        /// 更新头像
        /// </summary>
        /// <param name="id">玩家 id</param>
        /// <param name="socialId">Facebook id</param>
        /// <param name="avatarId">本地头像 id</param>
        /// <param name="isBindFacebook">是否绑定了 Facebook(用 Facebook 头像)</param>
        /// <param name="isShow">是否显示头像</param>
        public void UpdateInfo(string id, string socialId, int avatarId, bool isBindFacebook, bool isShow)
        {
            Init();
            m_Id = id;
            m_SocialId = socialId;
            m_AvatarId = avatarId;
            m_AvatarMode = isBindFacebook ? AvatarMode.Facebook : AvatarMode.Local;

            if (null != sprAvatar)
            {
                sprAvatar.spriteName = AvatarSpritePrefix + avatarId;
                sprAvatar.enabled = isShow;
            }
            if (null != gPlayerTex)
            {
                NGUITools.SetActive(gPlayerTex, isShow && enablePlayerTex && m_AvatarMode == AvatarMode.Facebook);
            }
        }

        /// <summary> 是否显示头像框 </summary>
        public void SetActiveFrame(bool isActive)
        {
            Init();
            if (null != gFrame)
            {
                NGUITools.SetActive(gFrame, isActive);
            }
        }

        /// <summary> 是否允许显示 Facebook 头像贴图 </summary>
        public void SetEnablePlayerTex(bool enable)
        {
            Init();
            enablePlayerTex = enable;
            if (null != gPlayerTex && !enable)
            {
                NGUITools.SetActive(gPlayerTex, false);
            }
        }
    }
}
