/*
 * Runs the resume countdown for the pause menu. OnEnable shows the menu and clears the state.
 * ResumeGame closes three overlays, hides the menu and starts the countdown from the current real
 * time. Update maps the elapsed time over four seconds onto sprite indices, plays each index's
 * sound as its sprite first appears, and ends the pause through the HUD when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour {

    public Image countDown;
    public Sprite[] startCountDown;
    public AudioClip[] countDownSound;
    public GameObject menu;
    private float timeStart = 0f;
    private bool resume;

    void OnEnable()
    {
        resume = false;
        menu.SetActive(true);
        countDown.gameObject.SetActive(false);
        timeStart = 0f;
    }
    
    void Update()
    {
        // A start time of zero means ResumeGame has not run since the last enable.
        if (timeStart == 0f) return;
        if (!resume)
        {
            countDown.gameObject.SetActive(false);
            return;
        }
        
        float time = Time.realtimeSinceStartup - timeStart;
        if (Input.GetMouseButtonDown(0))
        {
            // Each click moves the start 0.6 s earlier, which shortens the countdown left.
            timeStart -= 0.6f;
        }
        time = time * 0.25f;
        // Scaling by 0.25 makes the countdown four seconds long. Debug mode can end it early with
        // H.
        if(time >= 1f || RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.H)){
            RunnerHero.current.hudSystem.StopPauseScreen();
            return;
        }
        float newTime = (1f-time)*3f;
        for (int i = 0; i < startCountDown.Length; ++i){
            // newTime falls from 3 to 0. After 1 s, time is 0.25 and newTime is 2.25, giving index
            // 2. After 3.5 s it gives index 0. The sprite comparison makes each index's sound play
            // only once.
            if ((int)newTime == i)
            {
                if (countDown.sprite != startCountDown[i])
                {
                    if (GameSettings.GetSound())
                    {
                        GetComponent<AudioSource>().PlayOneShot(countDownSound[i]);
                    }
                    countDown.sprite = startCountDown[i];
                }
            }
        }
    }



    public void ResumeGame()
    {
        OverlayManager.Instance.Close(OverlayMenu.CurrencyBar);
        OverlayManager.Instance.Close(OverlayMenu.LevelSystem);
        OverlayManager.Instance.Close(OverlayMenu.Settings);

        menu.SetActive(false);
        timeStart -= 0.6f;
        resume = true;
        // Real time is used, so the countdown runs whatever Time.timeScale is.
        timeStart = Time.realtimeSinceStartup;
        countDown.gameObject.SetActive(true);
    }
}
