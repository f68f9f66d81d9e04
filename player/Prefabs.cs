// What the game's prefab files would hold beyond what the placeholders make up by themselves (there are no prefab
// files here): scripts on children that the code finds under a base type, Inspector values and arrays. Each entry
// fills the placeholder prefab that Resources.Load makes under that name (PlayerLoop.RegisterPrefab).
using UnityEngine;

public static class Prefabs
{
    public static void Register()
    {
        // The social page: its two sub-panels (fields typed PanelBase), the Facebook link and the mailbox.
        PlayerLoop.RegisterPrefab("UISocialContact", go => {
            var social = go.GetComponent<UISocialContact>();
            social.panel_ConnectFackBook = SubPanel<UIConnectFacebook>(go, "Adapte_S/Container/UIConnectFacebook");
            social.panel_MailBox = SubPanel<UIMailBox>(go, "Adapte_S/Container/UIMailBox");
        });
        PlayerLoop.RegisterPrefab("UIFreeBonus", go => {
            // The daily bonus: one card for each day of the week, the seventh (a crate) shown larger
            Transform days = go.transform.Find("Adapte_S/Container/UIDailyBonus/Container/DailyBonus");
            for (int day = 1; day <= 7; day++)
                days.Find("Cell " + day + "/CardDailyBonus").gameObject.AddComponent<CardDailyBonus>().Daily_Day7 = day == 7;
        });
        PlayerLoop.RegisterPrefab("UIMission", go => {
            // The missions scroll up and down (the cells are laid out and sorted by their height) in a region that
            // shows four of the seven cells the list reuses
            GameObject list = go.transform.Find("Adapte_S/Scroll View").gameObject;
            list.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 720f, 400f);
        });
    }

    /// <summary>A child panel of the prefab, at that path, carrying its script.</summary>
    static T SubPanel<T>(GameObject prefab, string path) where T : PanelBase
    {
        return prefab.transform.Find(path).gameObject.AddComponent<T>();
    }
}
