/*
 * A click marks a first play, re-enables the tutorial and loads the first tutorial sequence scene.
 */
using UnityEngine;

public class TutorialPlay : MonoBehaviour
{
    public void OnMouseUp()
    {
        RunnerHero.FirstPlay = true;
        TutorialObject.tutorialSkip = false;
        Application.LoadLevel(GameIntroScreen.GetSystemScene((int)GameIntroScreen.GameState.SequenceTutorial_0));
    }
}
