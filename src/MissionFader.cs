/*
 * Only exposes a UI Image field and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFader : MonoBehaviour {

    public Image missionFader;
}
