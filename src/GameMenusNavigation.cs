/*
 * Button hook that asks a GameMenus to show its configured screen.
 */
using UnityEngine;

public class GameMenusNavigation : MonoBehaviour {

    public GameMenus gameMenus;
    public MenuScreen menuScreenToOpen;

    public void OpenMenu()
    {
        gameMenus.OpenMenu(menuScreenToOpen);
    }

}
