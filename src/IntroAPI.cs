/*
 * Keeps one IntroAPI object alive across scenes: Awake and the Instance getter rename the first
 * one found, mark it DontDestroyOnLoad and destroy any other copies. Awake also unfreezes time,
 * forces its children and listed managers active, and subscribes to active-scene changes.
 * LateUpdate handles the Escape key and, after a scene change, hides the transition and stores the
 * new scene name. On quit it reports the analytics session and saves data.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroAPI : MonoBehaviour {
    protected static IntroAPI instance;

    public GameObject[] managers;

    public TransitionAnimation transitionAnimation;
    [NonSerialized]
    public string activeScene;
    [NonSerialized]
    public bool sceneLoaded = false;

    protected IntroAPI() {
    }

    /// <summary>
    /// On first access, finds an IntroAPI and makes it persistent. Every later access destroys all
    /// other IntroAPI objects.
    /// </summary>
    public static IntroAPI Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<IntroAPI>();
                instance.gameObject.name = "[Persistent Objects]";
                DontDestroyOnLoad( instance.gameObject );
            }
            else {
                IntroAPI[] _objects = FindObjectsOfType<IntroAPI>();
                foreach (IntroAPI _obj in _objects) {
                    if (instance != _obj) {
                        Debug.Log( "Destroying " + _obj.name );
                        Destroy( _obj.gameObject );
                    }
                }
            }
            return instance;
        }
    }

    void Awake() {
        if (instance == null) {
            instance = FindObjectOfType<IntroAPI>();
            instance.gameObject.name = "[Persistent Objects]";
            DontDestroyOnLoad( instance.gameObject );
        }
        else {
            IntroAPI[] _objects = FindObjectsOfType<IntroAPI>();
            foreach (IntroAPI _obj in _objects) {
                if (instance != _obj) {
                    Destroy( _obj.gameObject );
                }
            }
        }

        // Only a timeScale of exactly 0 is reset to 1; other values, such as 0.5, are kept.
        if (Time.timeScale.Equals( 0 )) {
            Time.timeScale = 1;
        }

        //forces child to be active
        foreach (Transform _child in transform) {
            if (!_child.gameObject.activeSelf) {
                _child.gameObject.SetActive( true );
            }
        }
        //forces managers to be active
        foreach (GameObject _man in managers) {
            _man.SetActive( true );
        }

        // Paired with the unsubscribe in OnDestroy. The handler only raises a flag that LateUpdate
        // consumes.
        SceneManager.activeSceneChanged += SceneLoaded;
    }

    void LateUpdate() {
        #region escape key
        // Opens the pause screen when a runner hero is enabled and the exit popup when a popup
        // manager exists. One press can do both.
        if (Input.GetKeyDown( KeyCode.Escape )) {
            if (RunnerHero.current && RunnerHero.current.enabled) {
                RunnerHero.current.hudSystem.StartPauseScreen();
            }

            if (PopupManager.Instance) {
                PopupManager.Instance.ExitGame.Open();
            }
        }
        #endregion
        // Consumed on the next LateUpdate after an active-scene change: hides the transition and
        // records the active scene's name.
        if (sceneLoaded) {
            transitionAnimation.gameObject.SetActive( false );
            activeScene = SceneManager.GetActiveScene().name;
            sceneLoaded = false;
        }

    }

    private void SceneLoaded( UnityEngine.SceneManagement.Scene replacedScene, UnityEngine.SceneManagement.Scene newScene ) {
        Debug.Log( "scene loaded" );
        sceneLoaded = true;
    }

    void OnDestroy() {
        SceneManager.activeSceneChanged -= SceneLoaded;
    }

    void OnApplicationQuit() {
        Debug.LogError( "Collectibles " + ScoreTable.GetOverallScore().collectableCount );
        Debug.LogError( "SavingData" );
        if (AnalyticsSystem.Instance) {
            if (AnalyticsSystem.currentPlaySession != null) {
                AnalyticsSystem.currentPlaySession.ReportSession();
                AnalyticsSystem.Instance.InitializeAchievementTypeAccumulated( false );
            }
            PlayerPrefs.Save();
        }
        ScoreTable.SaveData();
    }

    public void ExitApp() {
        Application.Quit();
    }
}
