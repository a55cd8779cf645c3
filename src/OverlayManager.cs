/*
 * Shows and hides the game's persistent overlay panels: currency bar, game-center hub, premium,
 * level system and settings. One instance registers itself as the static Instance in Awake, and
 * callers name an overlay with the OverlayMenu enum. Open and Close map that value to the matching
 * panel's SetActive, and IsOpen reads the panel's own activeSelf, so the panel objects themselves
 * are the only state.
 */
using UnityEngine;

public class OverlayManager : MonoBehaviour {

    /// <summary>
    /// Null until Awake runs; OverlayMenuController checks for that before calling in.
    /// </summary>
    public static OverlayManager Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }
    private void Awake()
    {
        Initialize();
    }

    public GameObject currencyBar;
    public GameObject gameCenterHub;
    public GameObject premium;
    public GameObject levelSystem;
    public GameObject settings;

    [Header("Other stuff")]
    public CurrencyHud currencyHudReference;

    private void CurrencyBar(bool enable)
    {
        currencyBar.SetActive(enable);
    }

    private void LevelSystem(bool enable)
    {
        levelSystem.SetActive(enable);
    }

    private void Premium(bool enable)
    {
        premium.SetActive(enable);
    }

    private void GameCenterHub(bool enable)
    {
        gameCenterHub.SetActive(enable);
    }

    private void Settings(bool enable)
    {
        settings.SetActive(enable);
    }

    /// <summary>
    /// An OverlayMenu value without a case here does nothing.
    /// </summary>
    public void Open(OverlayMenu overlayMenuToOpen)
    {
        switch (overlayMenuToOpen)
        {
            case OverlayMenu.Settings:
                Settings(true);
                break;
            case OverlayMenu.GameCenterHub:
                GameCenterHub(true);
                break;
            case OverlayMenu.Premium:
                Premium(true);
                break;
            case OverlayMenu.LevelSystem:
                LevelSystem(true);
                break;
            case OverlayMenu.CurrencyBar:
                CurrencyBar(true);
                break;
        }
    }

    public void Close(OverlayMenu overlayMenuToClose)
    {
        switch (overlayMenuToClose)
        {
            case OverlayMenu.Settings:
                Settings(false);
                break;
            case OverlayMenu.GameCenterHub:
                GameCenterHub(false);
                break;
            case OverlayMenu.Premium:
                Premium(false);
                break;
            case OverlayMenu.LevelSystem:
                LevelSystem(false);
                break;
            case OverlayMenu.CurrencyBar:
                CurrencyBar(false);
                break;
        }
    }

    /// <summary>
    /// activeSelf ignores parents, so a panel can report open while its parent is hidden. An
    /// unlisted value reports false.
    /// </summary>
    public bool IsOpen(OverlayMenu overlay)
    {
        switch (overlay)
        {
            case OverlayMenu.Settings:
                return settings.activeSelf;
            case OverlayMenu.GameCenterHub:
                return gameCenterHub.activeSelf;
            case OverlayMenu.Premium:
                return premium.activeSelf;
            case OverlayMenu.LevelSystem:
                return levelSystem.activeSelf;
            case OverlayMenu.CurrencyBar:
                return currencyBar.activeSelf;
        }
        return false;
    }

}
