/*
 * Each frame, plays a trap's idle or activation clip depending on its depth relative to the hero.
 */
using UnityEngine;

public class TurnTrap : MonoBehaviour
{
    public AnimationClip idleClip;
    public AnimationClip activateClip;
    float activationDistance = 50.0f;
    bool trapAnimated = false;
    void OnEnable()
    {
        trapAnimated = false;
        GetComponent<Animation>().Play(idleClip.name);
    }
    void Update()
    {
        // Idle while the hero-relative z is above 50; at 50 or closer the activation clip plays,
        // and idle can resume if z grows again.
        if (RunnerHero.current.GetTransformPoint(transform.position).z > activationDistance)
        {
            GetComponent<Animation>().Play(idleClip.name);
            return;
        }
        trapAnimated = true;
        GetComponent<Animation>().Play(activateClip.name);
    }
}
