// What the game's scene files would hold (there are no scene files here): each scene's root objects with the
// project's own bootstrap components, registered under the names Application.LoadLevel uses.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Prefabs();
        PlayerLoop.RegisterScene(SceneNameUtil.LoadingScene, () => {
            ScenePanel(UIRoot(), UIMgr.UIPanelType.UILoadingLogic);
            var kept = new GameObject("SniperNetWork");   // kept across scenes (SniperNetWork's DontDestroyOnLoad)
            kept.AddComponent<SniperNetWork>();
            kept.AddComponent<Sniper.Flurry.FlurryControl>();
        });
        PlayerLoop.RegisterScene(SceneNameUtil.MainUIScene, () => {
            ScenePanel(UIRoot(), UIMgr.UIPanelType.UIMainMenu);
            new GameObject("TutorialCtrl").AddComponent<Sniper.Tutorial.TutorialCtrl>();
        });
    }

    /// <summary>The UI root: UIRoot, its UICamera, UIMgr.</summary>
    static GameObject UIRoot()
    {
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        var camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        root.AddComponent<UIMgr>();
        return root;
    }

    /// <summary>A panel the scene holds itself (not one UIMgr opens and closes): an instance of its prefab under the root.</summary>
    static void ScenePanel(GameObject root, UIMgr.UIPanelType type)
    {
        GameObject panel = AssetsFileDataMgr.LoadUIAsset(type.ToString());
        panel.transform.parent = root.transform;
        panel.GetComponent<PanelBase>().type = type;
    }

    /// <summary>What the panel prefabs hold that the game's logic reads (set on the loaded prefab; instances copy it).
    /// The main menu's pages and the notify overlay take no escape key of their own (UIMainMenu's handler, under them,
    /// goes home or opens the exit prompt; a second escape reaches the handler that quits); the exit prompt is hidden
    /// until shown and says what the second escape does.</summary>
    static void Prefabs()
    {
        foreach (UIMgr.UIPanelType type in new[] { UIMgr.UIPanelType.UINotify, UIMgr.UIPanelType.UIHomePage, UIMgr.UIPanelType.UICratesPage,
                UIMgr.UIPanelType.UITopInfo, UIMgr.UIPanelType.UIStore, UIMgr.UIPanelType.UIRank, UIMgr.UIPanelType.UILevelSelect })
            Resources.Load<PanelBase>("UIPanel/" + type).isEscapeKey = false;
        Transform exitGame = Resources.Load<GameObject>("UIPanel/UINotify").transform.Find("Container/Adapte_S/Anchor_Bottom/ExitGame");
        exitGame.Find("Label").GetComponent<UILabel>().text = "Press back again to exit";
        exitGame.gameObject.SetActive(false);
    }
}
