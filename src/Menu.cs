/*
 * A switchable menu screen that GameMenus opens by menuScreen; subclasses can override open and
 * close.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public MenuType menuType;
    public MenuScreen menuScreen;

    public virtual void OpenThisMenu()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void CloseThisMenu()
    {
        this.gameObject.SetActive(false);
    }

}
