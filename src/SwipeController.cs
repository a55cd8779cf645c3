/*
 * An empty MonoBehaviour with only a default constructor and no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour {
	public SwipeController()
	{}
}
