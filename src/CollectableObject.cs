/*
 * A pickup that returns its CollectableType when collected, plays the hero's skill particle and
 * hides its parent. FixedUpdate aligns it to the player model on its first step. After that it can
 * pull the parent toward a point near the player while magnetized. It hides the parent when the
 * hero is dying, when the scene runs backward without magnetism, or when the pickup is behind the
 * despawn distance. The static AutoMagnetize is shared by all instances and is copied into each
 * instance when it is enabled.
 */
using UnityEngine;

public class CollectableObject : MonoBehaviour 
{
    public static bool AutoMagnetize = false;

    public CollectableType collectableType;

    public void OnEnable()
    {
        // An instance that is enabled again starts from the current global setting, not from its
        // last state.
        magnetize = AutoMagnetize;
    }

    private bool magnetize = false;

    public CollectableType GetCollectable()
    {
        magnetize = false;
        // Makes the next FixedUpdate after a re-enable realign the pickup before doing anything
        // else.
        init = true;
        RunnerHero.current.AnimateSkillParticle(transform.position);
        transform.parent.gameObject.SetActive(false);
        return collectableType;
    }
    private bool init = true;
    void FixedUpdate()
    {
        // The first physics step only copies the player model's rotation and skips every other
        // check.
        if (init)
        {
            init = false;
            transform.rotation = RunnerHero.current.playerModel.transform.rotation;
            return;
        }
        RunnerHero.current.AllowCameraRotate(false);

        if (magnetize)
        {
            // A magnetized pickup faces the same way as the first entry of Camera.allCameras.
            transform.rotation = Camera.allCameras[0].transform.rotation;
        }

        // AutoMagnetize or magnetism keeps the pickup alive in a backward scene, so it can still
        // fly to the player.
        if (!magnetize && !AutoMagnetize && RunnerHero.current.BackwardScene())
        {
            init = true;
            transform.parent.gameObject.SetActive(false);
            return;
        }

        if (RunnerHero.current.isDying)
        {
            init = true;
            transform.parent.gameObject.SetActive(false);
            return;
        }

        // Hero-local position: z below 20 means the pickup is less than 20 units ahead of the
        // hero, or behind it.
        Vector3 pos = RunnerHero.current.GetTransformPoint(transform.position);
        if (pos.z < 20f || magnetize)
        {
            // Once the Magnet skill turns this on, it stays on until GetCollectable or the next
            // OnEnable.
            if (RunnerHero.current.isSkillUsable(BuffSkills.Magnet))
            {
                magnetize = true;
            }
            if (magnetize)
            {
                pos.z -= 2f;
                // The target is 3.5 units along the hero's forward from the player model, then 3
                // units lower.
                Vector3 targetPos = RunnerHero.current.playerModel.transform.position 
                    + RunnerHero.current.transform.rotation * Vector3.forward * 3.5f;
                targetPos.y -= 3f;
                if (RunnerHero.current.BackwardScene())
                {
                    transform.parent.position = Vector3.Lerp(transform.parent.position,
                      targetPos,
                      Time.deltaTime * (7f + RunnerHero.current.GetSpeedValue()));
                }
                else
                {
                    // The lerp factor is deltaTime times 8, so a 0.02 s step covers 16% of the
                    // remaining gap. In a backward scene the factor also grows with the hero's
                    // speed.
                    transform.parent.position = Vector3.Lerp(transform.parent.position,
                      targetPos,
                      Time.deltaTime * 8f);
                }
            }
        }

        // Only pickups that are not magnetized despawn here once they fall behind the hero.
        if (!magnetize && !AutoMagnetize && pos.z < RunnerHero.DestroySpawnDistance())
        {
            init = true;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
