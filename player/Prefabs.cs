// What the game's prefab files would hold beyond what the placeholders make up by themselves (there are no prefab
// files here): scripts on children that the code finds under a base type, Inspector values and arrays. Each entry
// fills the placeholder prefab that Resources.Load makes under that name (PlayerLoop.RegisterPrefab).
using UnityEngine;
using Sniper.Avatar;

public static class Prefabs
{
    public static void Register()
    {
        foreach (var gun in new[] { "MosinFinal:MosinFinal", "AWM:AWM", "DSG1:DSG", "M82A1:M82A1" }) {
            string[] names = gun.Split(':');
            PlayerLoop.RegisterPrefab(names[0], go => go.GetComponent<GunBase>().gunName = names[1]);
        }
        PlayerLoop.RegisterPrefab("UISocialContact", go => {
            var social = go.GetComponent<UISocialContact>();
            social.panel_ConnectFackBook = go.transform.Find("Adapte_S/Container/UIConnectFacebook").gameObject.AddComponent<UIConnectFacebook>();
            social.panel_MailBox = go.transform.Find("Adapte_S/Container/UIMailBox").gameObject.AddComponent<UIMailBox>();
        });
        // The gift pack pop-up is not the store: its card, asking its parents for the store's gift-pack section, finds none.
        PlayerLoop.RegisterPrefabLacks(typeof(UISuperSale), typeof(UIStoreSuperSale));
        // The profile's avatar list: its first avatar shows a sprite of the avatar atlas, which holds the local avatars
        // (Avatar_0 .. Avatar_7); UICenterOnAvatar makes one avatar for each sprite of that atlas.
        PlayerLoop.RegisterPrefab("UIPlayerProfile", go => {
            Transform avatars = go.transform.Find("Adapte_S/Container/AvatarFloor/ScrollView").GetChild(0);
            UIAtlas atlas = avatars.GetChild(0).GetComponent<UISprite>().atlas;
            for (int i = 0; i < AvatarMgr.Avatar_Count; i++)
                atlas.spriteList.Add(new UISpriteData { name = AvatarMgr.Instance.GetAvatarNameOfId(i) });
        });
    }
}
