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
        PlayerLoop.RegisterScene(SceneNameUtil.TutorialMatch, () => {   // the tutorial match's rules and matching
            UIRoot();
            new GameObject("TutorialCtrl").AddComponent<Sniper.Tutorial.TutorialCtrl>();
        });
        foreach (SceneNameUtil.SceneType type in System.Enum.GetValues(typeof(SceneNameUtil.SceneType)))
            PlayerLoop.RegisterScene(type.ToString(), BattleScene);
    }

    /// <summary>A battle scene (single stages, the tutorial stage, matches): the UI root with the shoot area, the scene's
    /// SceneInfo, and the GameMgr object with the children it and CameraCtl look up.</summary>
    static void BattleScene()
    {
        GameObject ui = UIRoot();
        GameObject shootArea = AddChild(AddChild(ui, "CamCtlWidget"), "CamCtlWidget");   // the touch area of the aim gesture
        shootArea.AddComponent<ButtonBase>();
        shootArea.AddComponent<GestureRecognitionShoot>();

        var info = new GameObject("SceneInfo").AddComponent<SceneInfo>();   // both shooters face -z
        info.playerPos = new[] { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f) };
        info.playerEulerAngle = new[] { new Vector3(0f, 180f, 0f), new Vector3(0f, 180f, 0f) };

        var game = new GameObject("GameMgr");      // its children first: GameMgr's Awake moves the camera to the shooter
        GameObject camera = AddChild(game, "MainCamera");
        camera.tag = "MainCamera";
        camera.transform.position = info.playerPos[0] + new Vector3(0f, Prefabs.EyeHeight, 0f);   // at the first shooter's eye
        camera.AddComponent<Camera>();
        Animation cameraAnimation = camera.AddComponent<Animation>();
        foreach (string gun in new[] { "MosinFinal", "AWM", "DSG1", "M82A1" }) {   // the standing view of each gun: at the eye
            var stand = new AnimationClip { legacy = true };
            foreach (string axis in new[] { "x", "y", "z" }) {
                stand.SetCurve("", typeof(Transform), "localPosition." + axis, new AnimationCurve(new Keyframe(0f, axis == "y" ? Prefabs.EyeHeight : 0f, 0f, 0f)));
                stand.SetCurve("", typeof(Transform), "localEulerAngles." + axis, new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f)));
            }
            cameraAnimation.AddClip(stand, gun + "_StandCameraState");
        }
        GameObject bulletCam = AddChild(camera, "BulletEffectCam");
        bulletCam.AddComponent<Camera>();
        bulletCam.AddComponent<BulletCamCtl>();
        GameObject blurCam = AddChild(bulletCam, "MotionBlurCam");
        blurCam.AddComponent<Camera>();
        blurCam.AddComponent<MotionBlur>();
        GameObject targets = AddChild(game, "Targets");
        targets.transform.position = new Vector3(0f, Prefabs.EyeHeight, 0f);   // the targets stand at the shooters' eye height
        targets.AddComponent<TargetsMgr>();
        AddChild(game, "PlayerDir");
        GameMgr mgr = game.AddComponent<GameMgr>();
        mgr._animCurve1 = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));   // Inspector curves
        mgr._animCurve2 = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
    }

    static GameObject AddChild(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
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
