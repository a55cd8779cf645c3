/*
 * Stores the most recently constructed instance in the static current field.
 */
using UnityEngine;

public class AmbienceHud : MonoBehaviour
{
	public static AmbienceHud current;

	public AmbienceHud()
	{
		AmbienceHud.current = this;
	}
}
