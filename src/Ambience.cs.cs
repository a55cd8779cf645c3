using UnityEngine;

/// <summary>
/// Holds the two ambience objects for a level tile and moves them onto the current hero while
/// active, then back under itself when disabled.
/// </summary>
public class TileAmbience : MonoBehaviour{
	public AmbienceMainCharacter ambienceMainCharacter;
	public AmbiencePlayer ambiencePlayer;

	public void UseAmbience(){
		RunnerHero.current.useTileAmbience(this);
		gameObject.SetActive(true);
		// The player ambience follows the hero's model and the other follows the hero root, so
		// each picks up a different transform.
		ParentTo(ambiencePlayer.transform,RunnerHero.current.playerModel.transform);
		ParentTo(ambienceMainCharacter.transform,RunnerHero.current.transform);
	}
	
	public void DisableAmbience(){
		gameObject.SetActive(false);
		
		ambienceMainCharacter.gameObject.SetActive(false);
		// Reparenting back here keeps the pieces alive with the tile instead of leaving them on
		// the hero after the swap.
		ambienceMainCharacter.transform.parent = this.transform;
		ambiencePlayer.gameObject.SetActive(false);
		ambiencePlayer.transform.parent = this.transform;
		
		ambienceMainCharacter.transform.localPosition = ambiencePlayer.transform.localPosition = Vector3.zero;
		ambienceMainCharacter.transform.localScale = ambiencePlayer.transform.localScale = Vector3.one;
		ambienceMainCharacter.transform.localRotation = ambiencePlayer.transform.localRotation = Quaternion.identity;
		
	}
	
	/// <summary>
	/// A null source is skipped, so a tile may leave either ambience slot unset.
	/// </summary>
	void ParentTo(Transform transformFrom,Transform transformTo){
		if(transformFrom != null){
			transformFrom.parent = transformTo;
			transformFrom.localPosition = Vector3.zero;
			transformFrom.localScale = new Vector3(1,1,1);
			transformFrom.localRotation = Quaternion.identity;
			transformFrom.gameObject.SetActive(true);
		}
	}
}
