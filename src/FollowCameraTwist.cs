/*
 * Each frame, twists this object by the hero's sideways offset plus its tilt: around local Z when
 * newAngleZ is set, otherwise around local Y, negated.
 */
using UnityEngine;

public class FollowCameraTwist : MonoBehaviour
{
    public bool newAngleZ = false;

    void Update()
    {
        Vector3 localEuler = transform.localRotation.eulerAngles;

        // Example: a model x of 2 and a tiltRotation of 1 give 2 degrees.
        float tiltSet = RunnerHero.current.playerModel.transform.localPosition.x * 0.5f + RunnerHero.current.tiltRotation;

        if(newAngleZ)
        {
            localEuler.z = tiltSet * 1f;
        }
        else
        {
            localEuler.y = tiltSet * -1f;
        }


        transform.localRotation = Quaternion.Euler(localEuler);
    }
}
