/*
 * Offers two private ways to load a level additively. Load starts the load without waiting, while
 * LoadCouroutine yields until the load completes and then logs in debug mode.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAdditiveAsyncTest : MonoBehaviour {
    void Update() {
    }

    private void Load( string level ) {
        if (RunnerHero.DebugMode)
            Debug.Log( level );
        Application.LoadLevelAdditiveAsync( level );
    }

    IEnumerator LoadCouroutine( string level ) {
        AsyncOperation async = Application.LoadLevelAdditiveAsync( level );
        yield return async;
        if (RunnerHero.DebugMode)
            Debug.Log( "Loading complete" );
    }
}
