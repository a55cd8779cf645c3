/*
 * Sets the animator's Stand bool to true when ActivateStandUp is called.
 */
using UnityEngine;

public class CharacterCostumeTitle : MonoBehaviour {

	public Animator animator;

	public void ActivateStandUp()
	{
		animator.SetBool("Stand", true);
	}
}
