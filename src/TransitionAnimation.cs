/*
 * Starts a screen transition: the caller's object is recorded, overlays and popups are closed, and
 * this object is switched on. SendMessageUpwards later returns control by calling TransitionInvoke
 * on the recorded object. The Press methods only store their button and activate the object; the
 * dispatch goes through messageObject alone.
 */
using UnityEngine;

public class TransitionAnimation : MonoBehaviour {
    public GameObject messageObject;
    public string callback = "Open";
    public MissionPlay missionPlay;
    public ReplayButton replayButton;
    public ReturnToMenuButton returnToMenu;
    TutorialPlay tutorialPlay;

    /// <summary>
    /// Closes the overlay menus and all popups before storing the sender, so no menu stays over the
    /// transition.
    /// </summary>
    public void UpdateGameObject(GameObject sender)
    {
        OverlayManager.Instance.Close(OverlayMenu.CurrencyBar);
        OverlayManager.Instance.Close(OverlayMenu.LevelSystem);
        OverlayManager.Instance.Close(OverlayMenu.Settings);
        OverlayManager.Instance.Close(OverlayMenu.Premium);
        OverlayManager.Instance.Close(OverlayMenu.GameCenterHub);
        PopupManager.Instance.CloseAllPopupSilent();
        this.messageObject = sender;
    }

    public void PressMissionPlay(MissionPlay missionPlayNew)
    {
        missionPlay = missionPlayNew;
        gameObject.SetActive(true);
    }

    public void PressReplayButton(ReplayButton replayButtonNew)
    {
        replayButton = replayButtonNew;
        gameObject.SetActive(true);
    }

    public void PressReturnToMenuButton(ReturnToMenuButton returnToMenuNew)
    {
        returnToMenu = returnToMenuNew;
        gameObject.SetActive(true);
    }

    public void PressTutorialPlay(TutorialPlay tutorialPlayNew)
    {
        tutorialPlay = tutorialPlayNew;
        gameObject.SetActive(true);
    }

    public void UpdateFunction(string callbackName)
    {
        callback = callbackName;
    }

    public void SendMessageUpwards()
    {
        gameObject.SetActive(true);
        // messageObject must already be set. Checks run in this fixed order, so an object holding
        // several of these components gets only the first match; one with none gets no call.
        if (messageObject.GetComponent<MissionPlay>())
            messageObject.GetComponent<MissionPlay>().TransitionInvoke();
        else if (messageObject.GetComponent<ReturnToMenuButton>())
            messageObject.GetComponent<ReturnToMenuButton>().TransitionInvoke();
        else if (messageObject.GetComponent<ReplayButton>())
            messageObject.GetComponent<ReplayButton>().TransitionInvoke();
        else if (messageObject.GetComponent<MissionPlayLatest>())
            messageObject.GetComponent<MissionPlayLatest>().TransitionInvoke();
    }
}
