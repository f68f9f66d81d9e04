/*
 * Two video kinds, Common 0 and Incentive 1, with explicit values.
 */
namespace Sniper.Mgr
{
    public enum VideoType
    {
        Common = 0,
        Incentive = 1,
    }
}
