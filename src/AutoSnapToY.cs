/*
 * Component whose constructor and Start method are both empty, so it does nothing.
 */
using UnityEngine;

public class AutoSnapToY : MonoBehaviour
{
	public AutoSnapToY()
	{
	}

	private void Start()
	{
	}
}
