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
		ParentTo(ambiencePlayer != null ? ambiencePlayer.transform : null,RunnerHero.current.playerModel.transform);
		ParentTo(ambienceMainCharacter != null ? ambienceMainCharacter.transform : null,RunnerHero.current.transform);
	}
	
	public void DisableAmbience(){
		gameObject.SetActive(false);
		
		// Reparenting back here keeps the pieces alive with the tile instead of leaving them on
		// the hero after the swap. An unset slot is skipped, as in ParentTo.
		ReturnHere(ambienceMainCharacter);
		ReturnHere(ambiencePlayer);
		
	}
	
	/// <summary>
	/// Switches the piece off and puts it back under this tile; an unset piece is skipped.
	/// </summary>
	void ReturnHere(Component piece){
		if(piece != null){
			piece.gameObject.SetActive(false);
			piece.transform.parent = this.transform;
			piece.transform.localPosition = Vector3.zero;
			piece.transform.localScale = Vector3.one;
			piece.transform.localRotation = Quaternion.identity;
		}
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
