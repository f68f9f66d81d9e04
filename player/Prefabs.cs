// What the game's prefab files hold beyond what the engine stand-in's placeholders give: the Inspector wiring that the
// placeholder rules cannot guess: a field typed PanelBase that the prefab points at a child panel of a given class, the
// children a script counts (childCount), an Inspector value that differs from the script's default.
using UnityEngine;

public static class Prefabs
{
    public static void Register()
    {
        PlayerLoop.RegisterPrefab("UISocialContact", go => {
            var social = go.GetComponent<UISocialContact>();
            social.panel_ConnectFackBook = SubPanel<UIConnectFacebook>(go, "Adapte_S/Container/UIConnectFacebook");
            social.panel_MailBox = SubPanel<UIMailBox>(go, "Adapte_S/Container/UIMailBox");
        });
        PlayerLoop.RegisterPrefab("UIFreeBonus", go => {
            // the daily bonus: one card for each day of the week, the seventh (a crate) shown larger
            Transform days = go.transform.Find("Adapte_S/Container/UIDailyBonus/Container/DailyBonus");
            for (int day = 1; day <= 7; day++)
                days.Find("Cell " + day + "/CardDailyBonus").gameObject.AddComponent<CardDailyBonus>().Daily_Day7 = day == 7;
        });
    }

    /// <summary>A child panel of the prefab, at that path, carrying its script.</summary>
    static T SubPanel<T>(GameObject prefab, string path) where T : PanelBase
    {
        return prefab.transform.Find(path).gameObject.AddComponent<T>();
    }
}
