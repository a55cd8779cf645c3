/*
 * A buff pickup that spawns a copy of deathObject when collected and then hides its parent. Update
 * also hides the parent when the hero's scene runs backward or when the pickup is past the despawn
 * distance.
 */
using UnityEngine;

public class CollectableBuffObject : MonoBehaviour {

    public Transform deathObject;
    public BuffSkills buffSkill;

    public void GetCollectable()
    {
        // The copy is first parented here so deathObject's local pose applies relative to this
        // pickup. Unparenting then keeps its world pose, and the copy stays active when the parent
        // is hidden.
        Transform copy = Instantiate(deathObject);
        copy.transform.parent = transform;
        copy.transform.localPosition = deathObject.transform.localPosition;
        copy.transform.localRotation = deathObject.transform.localRotation;
        copy.transform.parent = null;

        transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        if (RunnerHero.current.BackwardScene())
        {
            transform.parent.gameObject.SetActive(false);
            return;
        }
        // The test uses hero-local z, so the pickup is compared against the distance along the
        // hero's own forward axis.
        if (RunnerHero.current.GetTransformPoint(transform.position).z < RunnerHero.DestroySpawnDistance())
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}
