// What the game's scene files would hold (there are no scene files here): each scene's root objects with the
// project's own bootstrap components, registered under the names Application.LoadLevel uses.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.RegisterScene(SceneNameUtil.LoadingScene, () => {
            ScenePanel(UIRoot(), UIMgr.UIPanelType.UILoadingLogic);
            var kept = new GameObject("SniperNetWork");   // kept across scenes (SniperNetWork's DontDestroyOnLoad)
            kept.AddComponent<SniperNetWork>();
            kept.AddComponent<Sniper.Flurry.FlurryControl>();
        });
        PlayerLoop.RegisterScene(SceneNameUtil.MainUIScene, () => {
            ScenePanel(UIRoot(), UIMgr.UIPanelType.UIMainMenu);
            new GameObject("TutorialCtrl").AddComponent<Sniper.Tutorial.TutorialCtrl>();
            new GameObject("UISceneMgr").AddComponent<UISceneMgr>();   // the 3D displays (weapon, crate, match field)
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
}
