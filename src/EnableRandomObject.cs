/*
 * On start, shifts the random seed by 11 and activates one random entry of objects.
 */
using UnityEngine;

public class EnableRandomObject : MonoBehaviour {

	public GameObject[] objects;

	void Start () {
		Random.seed += 11;
		objects[Random.Range(0, objects.Length)].SetActive(true);
	}
	
}
