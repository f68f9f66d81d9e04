/*
 * Declares a callback delegate that takes no arguments and returns nothing.
 */
namespace Sniper.Util
{
    public delegate void MonoUpdaterEvent();
}
