/*
 * Pairs an avatar id with an unlock value, which defaults to 0 when not given.
 */
using Sniper.ProtoBuf;

namespace Sniper.FileType.UserItem
{
    public class AvatarItem
    {
        public int m_Id;
        public int m_Unlock;
        public AvatarItem(int id, int unlock = 0)
        {
            m_Id = id;
            m_Unlock = unlock;
        }
    }
}
