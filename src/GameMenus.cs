/*
 * Shows one menu screen at a time. On enable it opens the currency and level overlays and then the
 * configured screen. OpenMenu activates the Menu whose screen matches and closes every other menu
 * that is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenus : MonoBehaviour {

    public MenuScreen menuScreenToOpen;
    private MenuScreen previousMenu;
    public MissionWindow missionWindow;
    public Menu[] menus;

    private void Awake()
    {
        missionWindow.Awake();
    }

    private void OnEnable()
    {
        OverlayManager.Instance.Open(OverlayMenu.CurrencyBar);
        OverlayManager.Instance.Open(OverlayMenu.LevelSystem);
        OpenMenu(menuScreenToOpen);
    }

    public void OpenMenu(MenuScreen menuScreenToOpen)
    {
        Menu menuToOpen = null;

        TitleScreen.current.RevertCharacterChange();

        previousMenu = menuScreenToOpen;
        // If several menus share the screen, the last one in the array is opened. If none matches,
        // every active menu is closed and none is opened.
        foreach (Menu uiMenu in menus)
        {
            if (uiMenu.menuScreen == menuScreenToOpen) { menuToOpen = uiMenu; }
        }
        if (menuToOpen != null)
        {
            menuToOpen.OpenThisMenu();
        }
        foreach (Menu uiMenu in menus)
        {
            if (uiMenu != menuToOpen)
            {
                if (uiMenu.gameObject.activeSelf)
                {
                    uiMenu.CloseThisMenu();
                }
            }
        }
    }

}
