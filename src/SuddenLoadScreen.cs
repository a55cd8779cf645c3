/*
 * Destroys this GameObject on the first Update after finishedLoading is set and clears the flag;
 * enabling the object also clears it.
 */
using UnityEngine;

public class SuddenLoadScreen : MonoBehaviour {

	public static bool finishedLoading = false;
	
	public SuddenLoadScreen () {
		
	}

	void OnEnable()
	{
		finishedLoading = false;
	}
	
	void Update()
	{
		if(finishedLoading)
		{
			finishedLoading = false;
			Destroy(this.gameObject);
		}
	}
}
