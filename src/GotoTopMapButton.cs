/*
 * Each frame, shows and enables the button only while the mission map content sits inside a band
 * of scroll positions, and hides and disables it otherwise.
 */
using UnityEngine;

public class GotoTopMapButton : MonoBehaviour {
    public MissionMapUI missionMapUI;
    public CanvasGroup button;

    // Update is called once per frame
    void Update() {
        // This is the lower edge of the band. The button shows only when content y is above this
        // value and at or below -560, so if it is -560 or higher the button never shows.
        float _y = missionMapUI.newestLevelY + missionMapUI.spotOffset + 1000;

        //hide
        if (missionMapUI.content.localPosition.y > -560) {
            button.interactable = false;
            button.alpha = 0;
        }

        else if (missionMapUI.content.localPosition.y > _y) {
            button.interactable = true;
            button.alpha = 1;
        }
        else {
            button.interactable = false;
            button.alpha = 0;
        }
    }
}
