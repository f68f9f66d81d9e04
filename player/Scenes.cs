// What the game's scene files would hold (there are no scene files here): each scene's root objects with the
// project's own bootstrap components, registered under the names Application.LoadLevel uses.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.RegisterScene(SceneNameUtil.LoadingScene, () => {
            UIRootWith(UIMgr.UIPanelType.UILoadingLogic);
            new GameObject("SniperNetWork").AddComponent<SniperNetWork>();
        });
        PlayerLoop.RegisterScene(SceneNameUtil.MainUIScene, () => {
            UIRootWith(UIMgr.UIPanelType.UIMainMenu);
            new GameObject("TutorialCtrl").AddComponent<Sniper.Tutorial.TutorialCtrl>();
        });
    }

    /// <summary>The UI root (UIRoot, its UICamera, UIMgr) and the scene's first panel, opened through UIMgr.</summary>
    static GameObject UIRootWith(UIMgr.UIPanelType firstPanel)
    {
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        var camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        root.AddComponent<UIMgr>().EnablePanel(firstPanel);
        return root;
    }
}
