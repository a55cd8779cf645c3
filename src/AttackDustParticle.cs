/*
 * Publishes the most recently constructed instance through the static current field.
 */
using UnityEngine;

public class AttackDustParticle : MonoBehaviour
{
	public static AttackDustParticle current;

	public AttackDustParticle()
	{
		AttackDustParticle.current = this;
	}
}
