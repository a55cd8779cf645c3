/*
 * Makes one copy of a template icon for each entry in missions. Each copy is placed under the
 * template's parent and given its settings, then initialised and activated. About four frames
 * later it is switched off, and about four frames after that it is switched back on.
 */
using UnityEngine;
using System.Collections;

public class MissionDebugPanel : MonoBehaviour {

    public MissionLevelIcon missionLevelIcon;
    public MissionMapSettings[] missions;

    private void Awake()
    {
        for (int i = 0; i < missions.Length; i ++)
        {
            var newMission = Instantiate(missionLevelIcon.gameObject);
            // Assigning parent directly keeps the copy's world position.
            newMission.transform.parent = missionLevelIcon.transform.parent;
            var missionScript = newMission.GetComponent<MissionLevelIcon>();
            missionScript.missionSettings = missions[i];
            // The settings must be assigned before Initialize runs on this copy.
            missionScript.Initialize();
            newMission.SetActive(true);

            StartCoroutine(Refresh(newMission));
        }
    }

    private IEnumerator Refresh(GameObject icon)
    {
        // The waits mean the icon's disable and enable handlers run again several frames after it
        // is created.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        icon.SetActive(false);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        icon.SetActive(true);
    }

}
