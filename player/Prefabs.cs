// What the game's prefab files would hold that placeholders cannot make (there are no prefab files here): Inspector
// arrays and values, and scripts on children, registered under the names Resources.Load gives the prefabs.
using UnityEngine;

public static class Prefabs
{
    /// <summary>The height of a shooter's eye (the sight on the gun bone) above the ground.</summary>
    public const float EyeHeight = 1.6f;

    public static void Register()
    {
        // the level page of the stage list (20 levels, as many as StageCfg ships): its table has one level button that
        // UILevelSelect copies
        PlayerLoop.RegisterPrefab("UILevelSelect", prefab => {
            Transform pages = prefab.transform.Find("Adapte_S/ScrollView").GetChild(0);
            var tables = new LevelTable[1];
            for (int i = 0; i < tables.Length; i++) {
                tables[i] = pages.Find(i.ToString() + "/LevelTable").GetComponent<LevelTable>();
                tables[i].transform.Find("0").gameObject.AddComponent<BtnInfo>();    // the copies are named 1..19
            }
            prefab.GetComponent<UILevelSelect>().levelTableList = tables;
        });
        // the round score of the stage screen and of the tutorial stage's
        foreach (string screen in new[] { "UISingleGame", "UITutorial_Play" })
            PlayerLoop.RegisterPrefab(screen, prefab =>
                prefab.transform.Find("Adapte_S/Anchor_Top/RoundScore").gameObject.AddComponent<RoundScoreSingle>());
        // the sight model: the eye's place, then the centre of the lens in front of it (the aim direction)
        PlayerLoop.RegisterPrefab("Sight", prefab => {
            Transform model = prefab.transform.GetChild(0);
            model.Find("MainCameraPosition").localPosition = Vector3.zero;
            model.Find("SightCenter").localPosition = new Vector3(0f, 0f, 0.1f);
        });
        // the shooters: their heads (RoleCfg m_HeadId picks one) and the gun bone at eye height
        foreach (string role in new[] { "Role_Sniper01", "Role_Sniper02", "Role_Sniper03" })
            PlayerLoop.RegisterPrefab(role, prefab => {
                PlayerAniMgr shooter = prefab.GetComponent<PlayerAniMgr>();
                shooter.heads = new[] { Part(prefab, "Head1"), Part(prefab, "Head2"), Part(prefab, "Head3") };
                shooter.gunBoneParent.transform.localPosition = new Vector3(0f, EyeHeight, 0f);
                shooter.cameraPos = new Vector3(0f, EyeHeight, 0f);
            });
        // the bullet: its slug holds the tail effect's object
        PlayerLoop.RegisterPrefab("BulletBase", prefab => {
            Transform slug = prefab.GetComponent<BulletBase>().bulletSlug.transform;
            slug.Find("BulletSpecialTail").gameObject.AddComponent<BulletSpecialTail>();
        });
        // the target carrier: the aim starts on the bull's-eye
        PlayerLoop.RegisterPrefab("CarrierNormal", prefab => prefab.GetComponent<TargetMoveBase>().aimPosRandomRange = Vector2.zero);
        // the guns' names (GunAnimMgr's keys)
        GunName("MosinFinal", "MosinFinal");
        GunName("AWM", "AWM");
        GunName("DSG1", "DSG");
        GunName("M82A1", "M82A1");
    }

    static GameObject Part(GameObject prefab, string name)
    {
        return prefab.transform.Find(name).gameObject;
    }

    static void GunName(string prefabName, string gunName)
    {
        PlayerLoop.RegisterPrefab(prefabName, prefab => prefab.GetComponent<GunBase>().gunName = gunName);
    }
}
