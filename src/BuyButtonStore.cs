using UnityEngine;

/// <summary>
/// A stage's button in the diorama store; bought tells whether that stage's diorama (award) is
/// owned.
/// </summary>
public class BuyButtonStore : MonoBehaviour {

	public int awardId;
	public bool bought;

	/// <summary>
	/// Public so TapToPlayButton can refresh the flag whenever it reads it.
	/// </summary>
	public void Awake()
	{
		bought = BuffSkill.HasAwardBought(awardId);
	}
}
