// The overlays of the persistent objects that OverlayManager opens and closes: the currency bar, the leaderboards and
// achievements hub, the premium store (its rows built from the Resources "IAP" items), the level panel and the settings.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class PersistentObjects
    {
        /// <summary>
        /// Builds the five overlays as children of parent and stores each one in its own
        /// OverlayManager field. Every panel comes from Panel, so all of them start inactive. The
        /// currency bar comes first, and its "Get More" button opens the Premium overlay that is
        /// built further down.
        /// </summary>
        static void BuildOverlays(OverlayManager manager, Transform parent)
        {
            manager.currencyBar = Panel("CurrencyBar", parent);
            // The CurrencyHud sits on the bar itself and holds the two CurrencyText children made
            // below. The manager keeps a reference to it as well.
            CurrencyHud hud = Add<CurrencyHud>(manager.currencyBar);
            hud.collectable = Currency("Rubies", manager.currencyBar.transform, CurrencyType.Ruby);
            hud.sakura = Currency("Sakura", manager.currencyBar.transform, CurrencyType.Sakura);
            manager.currencyHudReference = hud;
            // Passing open = true wires this button to controller.Open for Premium. The store's
            // own close button passes the same overlay with false, so that one calls Close.
            OverlayButton("Get More", manager.currencyBar.transform, OverlayMenu.Premium, true);

            manager.gameCenterHub = Panel("GameCenterHub", parent);
            Transform hub = manager.gameCenterHub.transform;
            // Two components share the hub. Leaderboard and Achievements call methods on this
            // GameCenterScript, while High Scores calls a separate GameCenterButton added to the
            // same object.
            GameCenterScript signIn = Add<GameCenterScript>(manager.gameCenterHub);
            signIn.username = Text("Player", hub);
            signIn.gameCenterText = Text("Platform", hub);
            OnClick(Button("Leaderboard", hub, "Leaderboard"), signIn.DisplayLeaderboardUI);
            OnClick(Button("Achievements", hub, "Achievements"), signIn.DisplayAchievementUI);
            OnClick(Button("High Scores", hub, "High Scores"), Add<GameCenterButton>(manager.gameCenterHub).ShowLeaderboardUI);
            OverlayButton("Hub Close", hub, OverlayMenu.GameCenterHub, false);

            manager.premium = Panel("Premium", parent);
            PremiumStore(manager.premium);

            manager.levelSystem = Panel("LevelSystem", parent);
            // This level panel fills only the level, multiplier, XP text and XP slider fields. The
            // end screen's panel also sets endScreen, multiplierTextLevelUp and levelUnlock.
            LevelSystemPanel level = Add<LevelSystemPanel>(manager.levelSystem);
            level.levelText = Text("Level", manager.levelSystem.transform);
            level.multiplierText = Text("Multiplier", manager.levelSystem.transform);
            level.experienceText = Text("XP", manager.levelSystem.transform);
            level.experienceSlider = Slider("XP Bar", manager.levelSystem.transform);

            manager.settings = Panel("Settings", parent);
            Settings(manager.settings);
        }

        /// <summary>The premium store: a row an IAP item (IAPBuilder), Restore, and the legacy pack list's icons.</summary>
        static void PremiumStore(GameObject panel)
        {
            // The same EnableDisableMapTouch component is added to the settings panel.
            Add<EnableDisableMapTouch>(panel);
            IAPBuilder builder = Add<IAPBuilder>(panel);
            // The scroll view is a child of the store panel, and "Products" is a child of the
            // scroll view. Making its RectTransform the ScrollRect content is what lets scrolling
            // move that object.
            builder.scroller = Add<ScrollRect>(UiObj("Products Scroll", panel.transform));
            builder.panel = UiObj("Products", builder.scroller.transform);
            builder.scroller.content = builder.panel.GetComponent<RectTransform>();
            // The row is a separate prefab, not parented under the panel. The builder receives it
            // only through inAppDisplayPrefab at the end of this block.
            GameObject row = Prefab("Product");
            InAppInterfaceTemplate template = Add<InAppInterfaceTemplate>(row);
            template.title = Text("Product Name", row.transform);
            template.desc = Text("Product Description", row.transform);
            template.price = Text("Product Price", row.transform);
            template.icon = Image("Product Icon", row.transform);
            template.buyScript = Add<BuyScript>(row);
            // The Buy listener targets the BuyScript on the row itself, not anything on the store
            // panel.
            OnClick(Button("Buy", row.transform, "Buy"), template.buyScript.OnEquip);
            builder.inAppDisplayPrefab = row;
            OnClick(Button("Restore", panel.transform, "Restore Purchases"), Add<IAPUpdate>(panel).RestorePurchases);
            IAPList packs = Add<IAPList>(panel);
            // There are eight pack icons. The i + 1 makes their names one-based, "Pack 1" to "Pack
            // 8".
            packs.icons = new Sprite[8];
            for (int i = 0; i < 8; i++) packs.icons[i] = BlankSprite("Pack " + (i + 1));
            OverlayButton("Store Close", panel.transform, OverlayMenu.Premium, false);
        }

        /// <summary>The settings: sound, music and vibration toggles, control sensitivity, a tooltip, and the data reset.</summary>
        static void Settings(GameObject panel)
        {
            Add<EnableDisableMapTouch>(panel);
            Transform p = panel.transform;
            SettingsInterface screen = Add<SettingsInterface>(panel);
            // Panel builds the settings object from an Image, so this GetComponent finds that same
            // Image.
            screen.background = panel.GetComponent<Image>();
            // OverlayButton returns the Button, and SettingsInterface keeps its GameObject rather
            // than the Button component.
            screen.closeButton = OverlayButton("Settings Close", p, OverlayMenu.Settings, false).gameObject;
            Add<SettingsTooltip>(panel).text = Text("Tooltip", p);
            // Each of the three settings gets an identical toggle. The enum value's ToString
            // serves as both the object name and the label, and every toggle starts on.
            foreach (SettingsBool.BoolSettings setting in new[] { SettingsBool.BoolSettings.Sound, SettingsBool.BoolSettings.Music, SettingsBool.BoolSettings.Vibrate })
            {
                Toggle t = Toggle(setting.ToString(), p, true, setting.ToString());
                SettingsBool s = Add<SettingsBool>(t.gameObject);
                s.toggle = t;
                s.settings = setting;
                // This is an editor-time persistent listener, so it is saved with the built
                // object. Because it is void, the toggle's new bool is not passed to
                // ChangeSettings, and the component gets the toggle through s.toggle instead.
                UnityEventTools.AddVoidPersistentListener(t.onValueChanged, s.ChangeSettings);
                Add<ToggleSound>(t.gameObject).soundToPlay = UISoundLibraryEnum.PlayDown;
                Add<ToggleIsOn>(t.gameObject).toggleObject = t;
            }
            // Sensitivity follows the same pattern with a single toggle labelled "Fast Controls".
            // It starts on and uses a void persistent listener into UpdateSensitivity.
            Toggle fast = Toggle("Sensitivity", p, true, "Fast Controls");
            SensitivityController sensitivity = Add<SensitivityController>(fast.gameObject);
            sensitivity.toggle = fast;
            UnityEventTools.AddVoidPersistentListener(fast.onValueChanged, sensitivity.UpdateSensitivity);
            OnClick(Button("Reset", p, "Reset Game"), Add<ResetGameSettings>(panel).ResetData);
        }

        /// <summary>A button that opens or closes an overlay through OverlayMenuController.</summary>
        internal static Button OverlayButton(string name, Transform parent, OverlayMenu overlay, bool open)
        {
            Button b = Button(name, parent, name);
            OverlayMenuController controller = Add<OverlayMenuController>(b.gameObject);
            controller.overlayMenu = overlay;
            // The cast gives the conditional one delegate type, UnityAction, so that either method
            // group converts to it.
            OnClick(b, open ? (UnityEngine.Events.UnityAction)controller.Open : controller.Close);
            return b;
        }

        static GameObject Panel(string name, Transform parent)
        {
            // The panel is the GameObject of a new Image. It is deactivated before being returned,
            // so it is built hidden.
            GameObject panel = Image(name, parent).gameObject;
            panel.SetActive(false);
            return panel;
        }

        static CurrencyText Currency(string name, Transform parent, CurrencyType type)
        {
            // The CurrencyText lives on a plain UI object named after the currency. Its number is
            // shown in a child Text called, for example, "Rubies Amount".
            CurrencyText currency = Add<CurrencyText>(UiObj(name, parent));
            currency.currencyType = type;
            currency.textUI = Text(name + " Amount", currency.transform);
            return currency;
        }
    }
}
