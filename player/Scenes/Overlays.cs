// The overlays of the persistent objects that OverlayManager opens and closes: the currency bar, the
// leaderboards and achievements hub, the premium store, the level panel and the settings.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class PersistentObjects
    {
        static void BuildOverlays(OverlayManager manager, Transform parent)
        {
            manager.currencyBar = Panel("CurrencyBar", parent);
            CurrencyHud hud = Add<CurrencyHud>(manager.currencyBar);
            hud.collectable = Currency("Rubies", manager.currencyBar.transform, CurrencyType.Ruby);
            hud.sakura = Currency("Sakura", manager.currencyBar.transform, CurrencyType.Sakura);
            manager.currencyHudReference = hud;
            manager.gameCenterHub = Panel("GameCenterHub", parent);
            manager.premium = Panel("Premium", parent);
            manager.levelSystem = Panel("LevelSystem", parent);
            manager.settings = Panel("Settings", parent);
        }

        static GameObject Panel(string name, Transform parent)
        {
            GameObject panel = Image(name, parent).gameObject;
            panel.SetActive(false);
            return panel;
        }

        static CurrencyText Currency(string name, Transform parent, CurrencyType type)
        {
            CurrencyText currency = Add<CurrencyText>(UiObj(name, parent));
            currency.currencyType = type;
            currency.textUI = Text(name + " Amount", currency.transform);
            return currency;
        }
    }
}
