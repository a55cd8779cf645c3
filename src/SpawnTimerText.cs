/*
 * Copies the static spawnTimeLeft string into the TextMesh every frame.
 */
using UnityEngine;

public class SpawnTimerText : MonoBehaviour {
	
	public static string spawnTimeLeft;
	public TextMesh textMesh;
	
	public SpawnTimerText () {
		
	}

	void Update()
	{
		textMesh.text = spawnTimeLeft;
	}
}
