/*
 * Eight scene kinds numbered from 1, so 0 matches no member.
 */
namespace Sniper.ProtoBuf
{
    public enum SceneType
    {
        SceneNormal = 1,
        SceneDesert = 2,
        SceneSnow = 3,
        SceneValley = 4,

        SceneStadium = 5,
        SceneIndoor = 6,
        SceneNightfall = 7,
        SceneBattle = 8
    }
}
