/*
 * One modal dialog panel. CustomizeAndOpen fills whichever text and image slots are assigned and
 * shows the panel without a sound. Open and Close toggle it with the open and close sounds, and
 * CloseSilent hides it quietly. Whether it is open is read from the object's own active flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
    public Text topHeader;
    public Text containerHeader;
    public Text containerSubheader;
    public Text containerDescription;

    public Image icon;
    public Image fillerImage;

    public Button specialButton;
    public Button closeButton;

    public void CustomizeAndOpen(string header, string cHeader, string cSubHeader, string desc, Sprite ic, Sprite filler)
    {
        // Every slot is optional; unassigned ones are skipped instead of throwing.
        if (topHeader)
        {
            topHeader.text = header;
        }
        if (containerHeader)
        {
            containerHeader.text = cHeader;
        }
        if (containerSubheader)
        {
            containerSubheader.text = cSubHeader;
        }
        if (containerDescription)
        {
            containerDescription.text = desc;
        }
        if (icon)
        {
            icon.sprite = ic;
        }
        if (fillerImage)
        {
            fillerImage.sprite = filler;
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each call adds another listener, so the confirm sound plays once per call made; PopupManager
    /// calls it from Awake.
    /// </summary>
    public void Init()
    {
        if (specialButton)
        {
            specialButton.onClick.AddListener(() =>
            {
                UISoundLibrary.PlayOkay();
            });
        }
    }

    public void Open()
    {
        UISoundLibrary.PlayOpen();
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        UISoundLibrary.PlayClose();
        this.gameObject.SetActive(false);
    }

    public void CloseSilent()
    {
        this.gameObject.SetActive(false);
    }

    public bool IsOpen()
    {
        return this.gameObject.activeSelf;
    }

}
