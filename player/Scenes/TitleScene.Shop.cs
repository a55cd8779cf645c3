// The title's customize views: the costume shop (rubies), the weapon shop (sakura) with their item scrollers, and the
// upgrades shop (buff levels for rubies).
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class TitleScene
    {
        /// <summary>
        /// The five buffs that get level toggles in Upgrades; ExtraLife and Dummy get their buttons
        /// separately, without toggles.
        /// </summary>
        static readonly BuffSkills[] s_Upgrades = { BuffSkills.Magnet, BuffSkills.ComboMaker, BuffSkills.UnlimitedShuriken, BuffSkills.SpeedUp, BuffSkills.ScoreBonus };

        /// <summary>The costumes: the scroller browses them, the shop corner's buttons pick one, Equip buys or wears it.</summary>
        static Menu CharacterShop(Transform canvas, GameMenus menus, Transform shopCorner)
        {
            // Menu hides the panel, which stays hidden until GameMenus opens
            // CustomizeCharacterView.
            GameObject view = Menu("Character View", canvas, MenuScreen.CustomizeCharacterView);
            CharacterUseSystem shop = Add<CharacterUseSystem>(view);
            // Gives the shop its price text, its currency icon ("Ruby Icon" here) and an Equip
            // button wired to EquipButton; the shop's skill image list stays empty.
            Shop(shop, view.transform, "Equip Character", "Ruby Icon");
            // The skill texts are ordered active first, then passive.
            shop.skillText = new[] { Text("Active Skill", view.transform), Text("Passive Skill", view.transform) };
            var names = new string[Costumes.Count];
            for (int id = 0; id < names.Length; id++)
            {
                names[id] = Costumes.Name(id);
                // The corner buttons sit 2 apart from x = -4, so with four costumes ids 0 to 3
                // land at -4, -2, 0 and 2; each carries its index as costumeId.
                Solid<ChangeCharacterButton>("Costume " + names[id], shopCorner, new Vector3(-4 + 2 * id, 3, 0)).costumeId = id;
            }
            // No descriptions are passed, so every costume cell's second text is empty.
            Scroller("Character List", view.transform, ItemType.Character, names, null, shop);
            Nav("Back", view.transform, menus, MenuScreen.CustomizeView);
            return view.GetComponent<Menu>();
        }

        /// <summary>The weapons: the scroller browses them (GearUseSystem.currentGearId), Equip buys or wears the one shown.</summary>
        static Menu WeaponShop(Transform canvas, GameMenus menus, TitleScreenWeaponPreview rack)
        {
            GameObject view = Menu("Weapon View", canvas, MenuScreen.CustomizeWeaponView);
            WeaponLibrary library = Add<WeaponLibrary>(view);
            library.weaponInfo = Costumes.WeaponInfos();
            // The weapon shop is handed to Shop and Scroller as a CharacterUseSystem, so it takes
            // the same price text, icon and Equip button wiring as the costume shop.
            GearUseSystem shop = Add<GearUseSystem>(view);
            shop.weaponLibrary = library;
            shop.currencySakura = true;
            // Weapons show no skill texts; the array is empty rather than null.
            shop.skillText = new Text[0];
            Shop(shop, view.transform, "Equip Weapon", "Sakura Icon");
            var names = new string[library.weaponInfo.Length];
            var prices = new string[names.Length];
            for (int id = 0; id < names.Length; id++)
            {
                names[id] = library.weaponInfo[id].name;
                // Shown in the cell's "Item Price" text: a price of 300 reads "300 Sakura".
                prices[id] = library.weaponInfo[id].price + " Sakura";
            }
            WeaponExperienceText xp = Add<WeaponExperienceText>(view);
            xp.text = Text("XP Bonus", view.transform);
            // The XP text is given the same scroller that browses the weapons.
            xp.weaponScroller = Scroller("Weapon List", view.transform, ItemType.Gear, names, prices, shop);
            Toggle preview = Toggle("Preview Weapon", view.transform, false, "Preview");
            // Turning the toggle on or off passes its new state to the rack's Preview.
            OnChanged(preview, rack.Preview);
            Nav("Back", view.transform, menus, MenuScreen.CustomizeView);
            return view.GetComponent<Menu>();
        }

        /// <summary>
        /// Shared by both shops; it must run after any fields the caller sets, and it leaves
        /// skillText to the caller.
        /// </summary>
        static void Shop(CharacterUseSystem shop, Transform view, string equip, string icon)
        {
            shop.currencyPrice = Text("Price", view);
            shop.buyRubyIcon = Image(icon, view).gameObject;
            shop.skillImage = new Image[0];
            OnClick(Button(equip, view, "Equip"), shop.EquipButton);
        }

        /// <summary>An item list: a scroller of cells, one a data entry, and the blank spacer at its end.</summary>
        static CharacterWeaponScrollerController Scroller(string name, Transform view, ItemType type, string[] names, string[] descriptions, CharacterUseSystem shop)
        {
            GameObject list = UiObj(name, view);
            // Two cells tall: a swipe (a third of the screen) moves it on by one cell.
            list.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 840);
            CharacterWeaponScrollerController controller = Add<CharacterWeaponScrollerController>(list);
            controller.scroller = Add<EnhancedScroller>(list);
            controller._itemTypeToDisplay = type;
            // Half of the list's 840 height, so exactly two cells fit.
            controller.itemCellHeight = 420;
            controller.itemEquipSystem = shop;
            controller.itemList = new System.Collections.Generic.List<ItemScrollerData>();
            for (int id = 0; id < names.Length; id++)
            {
                ItemScrollerData item = Add<ItemScrollerData>(Obj("Item " + names[id], list.transform));
                item.itemID = id;
                item.itemName = names[id];
                // A null array gives every cell an empty second text; otherwise descriptions must
                // be at least as long as names.
                item.itemDescription = descriptions == null ? "" : descriptions[id];
                item.itemImage = BlankSprite(names[id]);
                item.itemType = type;
                controller.itemList.Add(item);
            }
            // The blank entry is stored apart from itemList and is built after all the real items.
            controller.blankItemScrollerData = Add<BlankItemScrollerData>(Obj("Item Blank", list.transform));
            GameObject cell = Prefab("Item Cell");
            ItemCellView cellView = Add<ItemCellView>(cell);
            // EnhancedScroller recycles cells by identifier, so the item and blank cells need
            // different ones.
            cellView.cellIdentifier = "Item";
            cellView.itemNameDisplay = Text("Item Name", cell.transform);
            // The description field feeds the text named "Item Price", which is where the weapon
            // prices appear.
            cellView.itemDescriptionDisplay = Text("Item Price", cell.transform);
            cellView.itemImageDisplay = Image("Item Image", cell.transform);
            controller.itemCellViewPrefab = cellView;
            controller.blankItemCellViewPrefab = Add<BlankItemCellView>(Prefab("Blank Cell"));
            controller.blankItemCellViewPrefab.cellIdentifier = "Blank";
            return controller;
        }

        /// <summary>The upgrades: a button a buff (its level toggles, cost and duration), a one-off skill and one in the works.</summary>
        static Menu Upgrades(Transform canvas, GameMenus menus)
        {
            GameObject view = Menu("Upgrades View", canvas, MenuScreen.CustomizeSkillsView);
            foreach (BuffSkills buff in s_Upgrades)
            {
                UpgradeButton b = Upgrade(buff, view.transform);
                b.descriptionText = Text(buff + " Lasts", b.transform);
                // Replaces the empty array from Upgrade with seven toggles, one for each level.
                b.upgradeIcon = new Toggle[7];
                for (int i = 0; i < 7; i++) b.upgradeIcon[i] = Toggle("Level " + (i + 1), b.transform);
            }
            // ExtraLife is flagged as a skill and keeps no level toggles and no description text.
            Upgrade(BuffSkills.ExtraLife, view.transform).isSkill = true;
            // Built like the others but with no flag, no description text and no toggles.
            Upgrade(BuffSkills.Dummy, view.transform);
            Nav("Back", view.transform, menus, MenuScreen.CustomizeView);
            return view.GetComponent<Menu>();
        }

        static UpgradeButton Upgrade(BuffSkills buff, Transform view)
        {
            GameObject go = UiObj("Upgrade " + buff, view);
            // Added to the UI object, which needs its own box collider.
            Add<BoxCollider>(go);
            UpgradeButton b = Add<UpgradeButton>(go);
            b.skill = buff;
            b.upgradeCost = Text(buff + " Cost", go.transform);
            b.alertRubies = Image("Rubies Alert", go.transform).gameObject;
            // Empty by default, so buttons that are not in s_Upgrades end up with no level toggles
            // instead of a null array.
            b.upgradeIcon = new Toggle[0];
            return b;
        }
    }
}
