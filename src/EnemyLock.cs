/*
 * Drives a lock marker that faces the first camera, using one animation and material when shooting
 * is allowed and another when not, and shows the hero's current shuriken count as a whole number.
 * Update rebuilds the projectile state from canShoot, and UpdateVisuals applies it only when it
 * changes. OnEnable forces a reapply so that a re-enabled marker never keeps its old visuals.
 */
using UnityEngine;

public class EnemyLock : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance, and each instance's Update rewrites it.
    /// </summary>
    static bool currentProjectile = true;
    bool shownProjectile;
    public bool initLock = true;
    public Transform lockModel;
    public bool canShoot = true;
    public Material noProjectileMaterial;
    public Material withProjectileMaterial;

    public TextMesh shurikenText;

    void ActivateWhite()
    {
        lockModel.GetComponent<Animation>().Play("LockAnimation");

        lockModel.GetComponent<Renderer>().material = withProjectileMaterial;
    }

    void ActivateRed()
    {
        if (RunnerHero.DebugMode)
        {
            Debug.Log("red");
        }

        lockModel.GetComponent<Animation>().Play("LockAnimationNoProjectile");

        lockModel.GetComponent<Renderer>().material = noProjectileMaterial;
    }

    /// <summary>
    /// shownProjectile holds the last value applied, so the animation and material are only reapplied
    /// when it changes, not restarted every frame.
    /// </summary>
    void UpdateVisuals(bool force)
    {
        if (force || currentProjectile != shownProjectile)
        {
            shownProjectile = currentProjectile;

            if (currentProjectile) ActivateWhite();
            else ActivateRed();
        }
    }

    void OnEnable()
    {
        UpdateVisuals(true);
    }

    void FixedUpdate()
    {
        shurikenText.text = ((int) RunnerHero.current.hudSystem.shurikenCurrent).ToString();
    }

    void Update()
    {
        initLock = false;
        currentProjectile = true;
        if (!canShoot)
            currentProjectile = false;
        transform.rotation = Camera.allCameras[0].transform.rotation;
        UpdateVisuals(false);
    }
}
