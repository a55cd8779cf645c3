/*
 * Publishes the most recently constructed instance through the static current field.
 */
using UnityEngine;

public class AttackSparkParticle : MonoBehaviour
{
	public static AttackSparkParticle current;

	public AttackSparkParticle()
	{
		AttackSparkParticle.current = this;
	}
}
