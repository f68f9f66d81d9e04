/*
 * Eight asset file kinds with explicit values 0 through 7.
 */
namespace Sniper.FileType
{
    public enum FileType
    {
        Config = 0,
        Atlas = 1,
        Texture = 2,
        Model = 3,
        Unity = 4,
        Audio = 5,
        Prefab = 6,
        Material = 7,
    }
}
