/*
 * Two avatar modes with explicit values 0 and 1.
 */
namespace Sniper.Avatar
{
    public enum AvatarMode
    {
        Local = 0,
        Facebook = 1,
    }
}
