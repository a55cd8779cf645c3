/*
 * Turns the animator's look-at IK toward the hero's player model during the IK pass, using the
 * public weight fields. PopupBoss forwards to the linked boss's splash popup.
 */
using UnityEngine;

public class EnemyPatternModel : MonoBehaviour
{
    public Animator anim;
    public RunnerEnemyBoss boss;
    public bool IKenabled = true;
    public bool IKenabledCurrent = true;
    public float eyesWeight = 0.3f;
    public float headWeight = 0.6f;
    public float bodyWeight = 1.0f;
    public float clampWeight = 0.5f;
    public float lookAtWeight = 1.0f;

    void IKLookAt(Vector3 position)
    {
        anim.SetLookAtPosition(position);
        anim.SetLookAtWeight(lookAtWeight, eyesWeight, headWeight, bodyWeight, clampWeight);
    }

    /// <summary>
    /// Unity calls this for IK-enabled animator layers; the gate is IKenabledCurrent, not
    /// IKenabled, so changing only IKenabled has no effect here.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (!IKenabledCurrent)
            return;

        IKLookAt(RunnerHero.current.playerModel.transform.position);
    }

    public void PopupBoss()
    {
        boss.PopupBossSplash();
    }

    public void StateToDoubleJump()
    {
    }

    public void StateToJump()
    {
    }

    public void StateToDoubleSlide()
    {
    }

    public void StateToSlide()
    {
    }

    public void StateDoubleJumpToNone()
    {
    }

    public void StateJumpToNone()
    {
    }

    public void StateDoubleSlideToNone()
    {
    }

    public void StateSlideToNone()
    {
    }

    public void StateToNone()
    {
    }

    public void ShowDustSmallLocomotion()
    {
    }
}
