/*
 * Button hook that opens or closes one overlay, and does nothing if no OverlayManager has
 * registered yet.
 */
using UnityEngine;

public class OverlayMenuController : MonoBehaviour {

    public OverlayMenu overlayMenu;

    public void Open()
    {
        if (OverlayManager.Instance)
        {
            OverlayManager.Instance.Open(overlayMenu);
        }
    }
    public void Close()
    {
        if (OverlayManager.Instance)
        {
            OverlayManager.Instance.Close(overlayMenu);
        }
    }
}
