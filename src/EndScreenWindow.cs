using UnityEngine;

/// <summary>
/// The hero's side of the end screen: shown when the run ends, with the particle that a level-up
/// plays on the hero.
/// </summary>
public class EndScreenWindow : MonoBehaviour {

	public GameObject levelUpParticle;
}
