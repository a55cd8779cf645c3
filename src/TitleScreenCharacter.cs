/*
 * Builds the title-screen character from costume prefabs. Each clone is parented here, shares one
 * animator controller and has its PlayerCostume switched off. InitShort allocates the arrays and
 * clones only costume 0. InitFull, which runs once, clones the rest and depends on those arrays.
 * Update eases the rotation toward either the starting pose or a y angle set by Look and
 * ResetTurn. FixedUpdate keeps the music in step with the music setting.
 */
using UnityEngine;

public class TitleScreenCharacter : MonoBehaviour {
	
	public GameObject[] costumeSource;
	public GameObject[] costume;
	public Animator[] animator;
	public int currentCharacter;
	public RuntimeAnimatorController controller;
	
	public AudioSource music;
	
	public GameObject scarf;
	public GameObject weapon;
	public TitleScreenWeaponPreview titleScreenWeaponPreview;
	
	/// <summary>
	/// Captured in Awake. It is the target rotation whenever turning is off.
	/// </summary>
	Quaternion originalRot;
	
	public bool turnCharacter;
	/// <summary>
	/// Only the y component is used, as the target yaw while turning.
	/// </summary>
	Vector3 turnRot = new Vector3(0,270,0);
	
	bool init;
	
	public void Awake(){
		originalRot = transform.localRotation;
		if(GameSettings.GetMusic()){
			music.Play();
		}
	}
	
	/// <summary>
	/// Only flips the flag and keeps the last yaw chosen by Look or ResetTurn.
	/// </summary>
	public void TurnCharacter(bool toggle){
		turnCharacter = toggle;
	}
	
	public void Look(bool forward){
		turnCharacter = true;
		if(forward){
			turnRot = new Vector3(0,180,0);
		}else{
			turnRot = new Vector3(0,0,0);			
		}
	}
	
	/// <summary>
	/// Snaps to the identity rotation, not to originalRot. Update then eases back to originalRot
	/// because turning is off. Both caught exceptions just end the call.
	/// </summary>
	public void ResetTurn(){
		turnCharacter = false;
		turnRot = new Vector3(0,270,0);
		try{
			if(transform != null){
				transform.localRotation = Quaternion.identity;
			}
		}catch(MissingReferenceException){
			return;
		}catch(System.NullReferenceException){
			
		}
	}
	
	public void Update(){
		
		// Keeps the current x and z angles and replaces only the yaw.
		Vector3 newRot = transform.localRotation.eulerAngles;
		newRot.y = turnRot.y;
		
		Quaternion rot = originalRot;
		if(turnCharacter){
			rot = Quaternion.Euler(newRot);
		}
		
		// The factor is deltaTime times 10. At 60 fps that is about 0.17, closing roughly a sixth
		// of the remaining angle each frame.
		transform.localRotation = Quaternion.Lerp(transform.localRotation,rot,Time.deltaTime * 10);
	}
	
	public void FixedUpdate(){
		
		// Polled every fixed step, so a change to the setting starts or stops the music without
		// any event.
		if(GameSettings.GetMusic()){
			if(!music.isPlaying){
				music.Play();
			}
		}else{
			if(music.isPlaying){
				music.Stop();
			}
		}
		
	}
	
	/// <summary>
	/// currentCharacter must index a costume that has already been cloned. Before InitFull, only
	/// index 0 exists.
	/// </summary>
	public Animator GetAnimator(){
		return animator[currentCharacter];
	}
	
	public void InitShort(){
		
		costume = new GameObject[costumeSource.Length];
		animator = new Animator[costumeSource.Length];
		
		// Clones index 0 only; the other slots are left for InitFull.
		for(int i = 0; i < 1; i++){
			if(costumeSource[i] == null){
				continue;
			}
			costume[i] = GameObject.Instantiate(costumeSource[i]);
			animator[i] = costume[i].GetComponent<Animator>();
			animator[i].runtimeAnimatorController = controller;
			PlayerCostume playerCostume = costume[i].GetComponent<PlayerCostume>();
			// The costume component is switched off but still read later for scarf, hand and
			// upper-body transforms.
			playerCostume.enabled = false;
			
			costume[i].transform.parent = transform;
			costume[i].transform.localPosition = Vector3.zero;
			costume[i].transform.localRotation = Quaternion.identity;
			costume[i].transform.localScale = new Vector3(1,1,1);
		}
		
		titleScreenWeaponPreview.InitShort();
		
	}
	
	public void InitFull(){
		
		if(init){
			return;
		}
		init = true;
		
		// Starts at 1 because InitShort made costume 0. It writes into the arrays InitShort
		// allocated, so InitShort must run first.
		for(int i = 1; i < costumeSource.Length; i++){
			if(costumeSource[i] == null){
				continue;
			}
			costume[i] = GameObject.Instantiate(costumeSource[i]);
			animator[i] = costume[i].GetComponent<Animator>();
			animator[i].runtimeAnimatorController = controller;
			PlayerCostume playerCostume = costume[i].GetComponent<PlayerCostume>();
			playerCostume.enabled = false;
			
			costume[i].transform.parent = transform;
			costume[i].transform.localPosition = Vector3.zero;
			costume[i].transform.localRotation = Quaternion.identity;
			costume[i].transform.localScale = new Vector3(1,1,1);
		}
		
		titleScreenWeaponPreview.InitFull();
		
	}
	
	/// <summary>
	/// The scarf moves only if the costume has one. The weapon always moves to the upper body and
	/// is then scaled to zero, which leaves it invisible.
	/// </summary>
	public void MoveEquips(int character){
		
		if(costume[character].GetComponent<PlayerCostume>().hasScarf){
			CharacterEquipments.EquipToPlayer(scarf,costume[character].GetComponent<PlayerCostume>().scarfParent);
		}
		
		CharacterEquipments.EquipToPlayer(weapon,costume[character].GetComponent<PlayerCostume>().characterUpperBody);
		weapon.transform.localScale = Vector3.zero;
	}
	
	public PlayerCostume GetCharacter(){
		return costume[currentCharacter].GetComponent<PlayerCostume>();
	}
}
