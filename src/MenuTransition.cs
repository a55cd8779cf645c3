/*
 * Slides a menu element in from four times its offset back to its start position each time it is
 * enabled. It eases with real time, so it still moves while the game is paused.
 */
using UnityEngine;

public class MenuTransition : MonoBehaviour {
    public Vector3 offset;
    private Vector3 originalPosition = Vector3.zero;
    float realTime;

    void Awake()
    {
        offset *= 4;
        originalPosition = transform.localPosition;
        offset += transform.localPosition;

    }

    void OnEnable()
    {
        realTime = Time.realtimeSinceStartup;
        transform.localPosition = offset;
    }
    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, originalPosition, (Time.realtimeSinceStartup - realTime) * 5);
        realTime = Time.realtimeSinceStartup;
    }
}
