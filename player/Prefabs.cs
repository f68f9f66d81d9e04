// What the game's prefab files would hold beyond what the placeholders make up by themselves (there are no prefab
// files here): scripts on children that the code finds under a base type, Inspector values and arrays. Each entry
// fills the placeholder prefab that Resources.Load makes under that name (PlayerLoop.RegisterPrefab).
using System.Collections.Generic;
using UnityEngine;
using Sniper;

public static class Prefabs
{
    /// <summary>The height of a shooter's eye (the sight on the gun bone) above the ground.</summary>
    public const float EyeHeight = 1.6f;

    public static void Register()
    {
        // The guns' names (GunBase.gunName, the Inspector's "Gun Name"), by prefab.
        foreach (var gun in new[] { "MosinFinal:MosinFinal", "AWM:AWM", "DSG1:DSG", "M82A1:M82A1" }) {
            string[] names = gun.Split(':');
            PlayerLoop.RegisterPrefab(names[0], go => go.GetComponent<GunBase>().gunName = names[1]);
        }

        // The currency bar and the notice layer (currency particles, prompts) stay over the main menu's pages
        // (DisableAllPanels leaves static panels).
        PlayerLoop.RegisterPrefab("UITopInfo", go => { go.GetComponent<UITopInfo>().isStatic = true; go.GetComponent<UITopInfo>().isEscapeKey = false; });

        // The main menu's pages and the notify overlay take no escape key of their own (UIMainMenu's handler, under them,
        // goes home or opens the exit prompt; a second escape reaches the handler that quits); the exit prompt is hidden
        // until shown and says what the second escape does.
        PlayerLoop.RegisterPrefab("UINotify", go => {
            go.GetComponent<UINotify>().isStatic = true;
            go.GetComponent<UINotify>().isEscapeKey = false;
            Transform exitGame = go.transform.Find("Container/Adapte_S/Anchor_Bottom/ExitGame");
            exitGame.Find("Label").GetComponent<UILabel>().text = "Press back again to exit";
            exitGame.gameObject.SetActive(false);
        });
        // The menu tutorials stay over the screens that their steps open (their own code clears isStatic before closing).
        foreach (string tutorial in new[] { "UITutorial_OpenCrate", "UITutorial_SpecialOffer", "UITutorial_EquipUpgrade" })
            PlayerLoop.RegisterPrefab(tutorial, go => go.GetComponent<PanelBase>().isStatic = true);
        foreach (string page in new[] { "UIHomePage", "UICratesPage", "UIStore", "UIRank", "UILevelSelect", "UIArsenal" })
            NoEscapeKey(page);
        // The main menu's tabs: a tab button's first child is its Tweener, holding the tab's labels and selected mark.
        PlayerLoop.RegisterPrefab("UIMainMenu", go => {
            foreach (string tab in new[] { "Arsenal", "Social", "Offline", "Store", "Home" })
                go.transform.Find("Adapte_S/Anchor_Bottom/BG/" + tab + "Btn/Tweener/Select");
        });

        // The arsenal: the weapon shown and its properties, the equipped cards, then a shelf of cards for each item type.
        PlayerLoop.RegisterPrefab("UIArsenal", go => {
            Transform table = go.transform.Find("Adapte_S/ArsenalScrollView").GetChild(0);
            var items = new List<PanelBase>();
            items.Add(Part<UIArsenalProperties>(table, "Info1/Properties"));
            var equipped = Part<UIArsenalEquipped>(table, "Info2/Equipped");
            var equippedCard = Card<CardWeaponEquiped>(equipped.transform, "Container/Grid/Cell 0/CardWeaponEquiped");
            equippedCard.buttonBase = OwnButton(equippedCard);
            items.Add(equipped);
            Item.ItemType[] shelves = { Item.ItemType.Gun, Item.ItemType.Sight, Item.ItemType.SupportPlate, Item.ItemType.Handle, Item.ItemType.Muzzle, Item.ItemType.Bullet };
            for (int i = 0; i < shelves.Length; i++) {
                var exhibit = Add<UIArsenalExhibit>(table, "Info" + (i + 3) + "/" + shelves[i]);
                exhibit.ITEM_TYPE = shelves[i];
                var card = Card<CardWeaponArsenal>(exhibit.transform, "Container/Table/Cell 000/CardWeaponArenal");
                card.buttonBase = OwnButton(card);
                items.Add(exhibit);
            }
            go.GetComponent<UIArsenal>().panelBase_Items = items.ToArray();
        });

        // The store: its sections in UIStore.ItemUIType order down one table, each with the cards it repeats.
        PlayerLoop.RegisterPrefab("UIStore", go => {
            Transform table = go.transform.Find("Adapte_S/StoreScrollView/Table");
            table.gameObject.AddComponent<TableStore>();
            var daily = Part<UIStoreDaily>(table, "Info1/Daily");
            Add<CardStoreSpecialOffer>(daily.transform, "Container/Daily/CardStoreSpecialOffer").m_tBtnBuy.name = "BtnBuy";
            var superSale = Part<UIStoreSuperSale>(table, "Info2/SuperSale");
            Add<CardSuperSale>(superSale.transform, "Container/SuperSaleScrollView/Grid/0/Cell/CardSuperSale");
            var crates = Part<UIBattleFieldChest>(table, "Info3/Crates");
            Add<CardStoreBox>(crates.transform, "Container/Card/CardStoreBox 1");
            var bullets = Part<UIStoreBullet>(table, "Info4/Bullets");
            Add<CardStoreBullet>(bullets.transform, "Container/Card/CardStoreBullet 1");
            var gems = Part<UICashPurchase>(table, "Info5/Gems");      // ItemUIType.Coin: the cash (gem) section
            Add<CardStoreGem>(gems.transform, "Container/Cell/0");
            var coins = Part<UICoinPurchase>(table, "Info6/Coins");    // ItemUIType.Gold: the gold (coin) section
            Add<CardStoreCoin>(coins.transform, "Container/Cell/0");
            go.GetComponent<UIStore>().panelBase_ItemStore = new PanelBase[] { daily, superSale, crates, bullets, gems, coins };
        });

        // Opening a crate: the card that shows each reward, with its three lines of information.
        PlayerLoop.RegisterPrefab("UIOpenCrate", go => {
            var card = Add<CardCrateReward>(go.transform, "Adapte_S/Anchor_Top/CardCrateReward");
            card.list_TRewardInfos = new[] { card.tRewardInfo.Find("Info 1"), card.tRewardInfo.Find("Info 2"), card.tRewardInfo.Find("Info 3") };
        });

        // Weapon cards with buttons beside the card (CardWeaponPopover's tUpgrade and tSelect): the card itself comes first.
        // UIWeaponPopover1's special offer buys with the popover's purchase button (the one it raises over a tutorial's mask).
        PlayerLoop.RegisterPrefab("UIWeaponPopover1", go => {
            Card<CardWeaponPopover>(go.transform, "Adapte_S/Container/Card/CardWeaponPopover");
            var offer = Add<CardStoreSpecialOffer>(go.transform, "Adapte_S/Container/Card/CardStoreSpecialOffer");
            Object.DestroyImmediate(offer.m_tBtnPurchase.gameObject);
            offer.m_tBtnPurchase = go.transform.Find("Adapte_S/Container/BtnCtrl/BtnPurchase");
        });
        PlayerLoop.RegisterPrefab("UIWeaponPopover2", go => {
            Card<CardWeaponPopover>(go.transform, "Adapte_S/Container/Cell 1/CardWeaponPopover");
            Card<CardWeaponPopover>(go.transform, "Adapte_S/Container/Cell 2/CardWeaponPopover");
        });
        PlayerLoop.RegisterPrefab("UIBulletBase", go => Card<CardWeaponPopover>(go.transform, "Adapte_S/Container/Cell 1/CardWeaponPopover"));
        PlayerLoop.RegisterPrefab("UIBulletPurchaseCom", go => Card<CardWeaponPopover>(go.transform, "Adapte_S/Container/Card/CardWeaponPopover"));

        // the level page of the stage list (20 levels, as many as StageCfg ships): its table has one level button that
        // UILevelSelect copies, whose Btn is a widget (BtnInfo locks a stage by the collider of its sprite's parent widget)
        PlayerLoop.RegisterPrefab("UILevelSelect", prefab => {
            Transform pages = prefab.transform.Find("Adapte_S/ScrollView").GetChild(0);
            var tables = new LevelTable[1];
            for (int i = 0; i < tables.Length; i++) {
                tables[i] = pages.Find(i.ToString() + "/LevelTable").GetComponent<LevelTable>();
                tables[i].transform.Find("0").gameObject.AddComponent<BtnInfo>();    // the copies are named 1..19
                tables[i].transform.Find("0/Btn").gameObject.AddComponent<UIWidget>();
            }
            prefab.GetComponent<UILevelSelect>().levelTableList = tables;
        });
        // the round score of the stage screen and of the tutorial stage's
        foreach (string screen in new[] { "UISingleGame", "UITutorial_Play" })
            PlayerLoop.RegisterPrefab(screen, prefab =>
                prefab.transform.Find("Adapte_S/Anchor_Top/RoundScore").gameObject.AddComponent<RoundScoreSingle>());
        // the match screen's round score
        PlayerLoop.RegisterPrefab("UIPlayGame", prefab =>
            prefab.transform.Find("Adapte_S/Anchor_Top/RoundScore").gameObject.AddComponent<RoundScoreMulti>());
        // the match result: each side's winner title, and the award row, hidden until a win shows it
        PlayerLoop.RegisterPrefab("UIGameResult", prefab => {
            Transform container = prefab.transform.Find("Adapte_S/Container");
            container.Find("PlayerLeft/Winner").gameObject.AddComponent<UILabel>().text = "WINNER";
            container.Find("PlayerRight/Winner").gameObject.AddComponent<UILabel>().text = "WINNER";
            container.Find("Award").gameObject.SetActive(false);
        });
        // the sight model: the eye's place, then the centre of the lens in front of it (the aim direction) a metre out: the
        // aim is taken between points rounded to 1 mm (CameraCtl), so a nearer one turns it in steps wider than a ring
        PlayerLoop.RegisterPrefab("Sight", prefab => {
            Transform model = prefab.transform.GetChild(0);
            model.Find("MainCameraPosition").localPosition = Vector3.zero;
            model.Find("SightCenter").localPosition = new Vector3(0f, 0f, 1f);
        });
        // the shooters: their heads (RoleCfg m_HeadId picks one) and the gun bone at eye height
        foreach (string role in new[] { "Role_Sniper01", "Role_Sniper02", "Role_Sniper03" })
            PlayerLoop.RegisterPrefab(role, prefab => {
                PlayerAniMgr shooter = prefab.GetComponent<PlayerAniMgr>();
                shooter.heads = new[] { Child(prefab, "Head1"), Child(prefab, "Head2"), Child(prefab, "Head3") };
                shooter.head = shooter.heads[0];   // serialized though hidden in the Inspector; read before SetID picks one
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

        // The social page: its two sub-panels (fields typed PanelBase), the Facebook link and the mailbox.
        PlayerLoop.RegisterPrefab("UISocialContact", go => {
            var social = go.GetComponent<UISocialContact>();
            social.panel_ConnectFackBook = Add<UIConnectFacebook>(go.transform, "Adapte_S/Container/UIConnectFacebook");
            social.panel_MailBox = Add<UIMailBox>(go.transform, "Adapte_S/Container/UIMailBox");
        });
        // The profile's avatar list: its first avatar shows a sprite of the avatar atlas, which holds the local avatars
        // (Avatar_0 .. Avatar_7); UICenterOnAvatar makes one avatar for each sprite of that atlas.
        PlayerLoop.RegisterPrefab("UIPlayerProfile", go => {
            Transform avatars = go.transform.Find("Adapte_S/Container/AvatarFloor/ScrollView").GetChild(0);
            UIAtlas atlas = avatars.GetChild(0).GetComponent<UISprite>().atlas;
            for (int i = 0; i < Sniper.Avatar.AvatarMgr.Avatar_Count; i++)
                atlas.spriteList.Add(new UISpriteData { name = Sniper.Avatar.AvatarMgr.Instance.GetAvatarNameOfId(i) });
        });
        // The gift pack pop-up is not the store: its card, asking its parents for the store's gift-pack section, finds none.
        PlayerLoop.RegisterPrefabLacks(typeof(UISuperSale), typeof(UIStoreSuperSale));
        // The daily bonus: one card for each day of the week, the seventh (a crate) shown larger.
        PlayerLoop.RegisterPrefab("UIFreeBonus", go => {
            Transform days = go.transform.Find("Adapte_S/Container/UIDailyBonus/Container/DailyBonus");
            for (int day = 1; day <= 7; day++)
                days.Find("Cell " + day + "/CardDailyBonus").gameObject.AddComponent<CardDailyBonus>().Daily_Day7 = day == 7;
        });
        // The missions scroll up and down (the cells are laid out and sorted by their height) in a region that shows four
        // of the seven cells the list reuses.
        PlayerLoop.RegisterPrefab("UIMission", go => {
            GameObject list = go.transform.Find("Adapte_S/Scroll View").gameObject;
            list.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 720f, 400f);
        });
        // The leaderboard: its first row (copied for the others) in a column under the scroll view, which scrolls up and
        // down in a region of six rows; a row's button passes a drag on to the scroll view.
        PlayerLoop.RegisterPrefab("UIRank", go => {
            GameObject list = go.transform.Find("Adapte_S/Scroll View").gameObject;
            list.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 720f, 1200f);
            list.transform.Find("Grid").gameObject.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
            UIRank rank = go.GetComponent<UIRank>();
            Object.DestroyImmediate(rank.ladderCell);
            rank.ladderCell = list.transform.Find("Grid/0").gameObject;
            Add<LadderInfo>(rank.ladderCell.transform, "Bubble/LadderInfo").gClickLadder.AddComponent<UIDragScrollView>();
        });
    }

    static GameObject Child(GameObject prefab, string name)
    {
        return prefab.transform.Find(name).gameObject;
    }

    static void NoEscapeKey(string panel)
    {
        PlayerLoop.RegisterPrefab(panel, go => go.GetComponent<PanelBase>().isEscapeKey = false);
    }

    /// <summary>
    /// A part of a panel that the code tells apart from the others by the scripts it holds: an object with T and its
    /// bubbles (BubbleMgr) and no more (not a placeholder), its content a placeholder "Container" under it.
    /// </summary>
    static T Part<T>(Transform parent, string path) where T : Component
    {
        Transform part = parent.Find(path);
        part.Find("Container");
        part.gameObject.AddComponent<BubbleMgr>();
        T script = part.gameObject.AddComponent<T>();
        part.gameObject.isPlaceholder = false;
        return script;
    }

    /// <summary>A card script (CardItem: its card is its first child's first child) whose other parts come after the card.</summary>
    static T Card<T>(Transform parent, string path) where T : Component
    {
        Transform card = parent.Find(path);
        card.Find("Card/Base");
        return card.gameObject.AddComponent<T>();
    }

    /// <summary>A card that is its own button (the object the placeholder rule made for its buttonBase field goes).</summary>
    static ButtonBase OwnButton(Component card)
    {
        Object.DestroyImmediate(card.transform.Find("buttonBase").gameObject);
        return card.gameObject.AddComponent<ButtonBase>();
    }

    /// <summary>The script T on the object at path under parent (placeholders make the missing objects).</summary>
    static T Add<T>(Transform parent, string path) where T : Component
    {
        return parent.Find(path).gameObject.AddComponent<T>();
    }
}
