/*
 * Shows one weapon set on the title-screen character, chosen by a gear id. In preview mode the
 * set's weapons are held in the character's hands; otherwise they rest under this transform.
 * InitShort allocates the clone array and clones only the current gear. InitFull clones the rest,
 * shows gear 0 and sets initted, and only then does Update start polling. In preview mode Update
 * reads GearUseSystem.currentGearId, otherwise RunnerHero.selectedWeaponSelect, and calls
 * ChangePreview whenever the id differs from the gear shown.
 */
using UnityEngine;

public class TitleScreenWeaponPreview : MonoBehaviour {
	
	public WeaponSet[] weaponSetsSource;
	public WeaponSet[] weaponSets;
	   
	public TitleScreenCharacter titleScreenCharacter;
	public bool equipToHands;
	bool preview;
	bool initted;
	
	/// <summary>
	/// Index of the set now shown. It starts at 0, so InitShort clones set 0.
	/// </summary>
	int currentGear = 0;
	
	public bool isPreview(){
		return preview;
	}
	
	public void ReEquip(){
		ChangePreview(currentGear);
	}
	
	/// <summary>
	/// Acts only when the mode changes. It replays the animation, sets the animator flag and
	/// re-applies the current gear so its weapons move into the hands or back.
	/// </summary>
	public void Preview(bool toggle){
		
		if(preview != toggle){
			
			TitleScreen.current.ReplayAnimation();
			titleScreenCharacter.GetAnimator().SetBool("Weapon Preview",toggle);
			preview = toggle;
			ReEquip();
		}
	}
	
	/// <summary>
	/// Copies the local pose of the prefab part onto the clone after reparenting it. A null equip
	/// or parent returns early; origEquip must not be null.
	/// </summary>
	public static void ResetEquipToPlayer(GameObject equip, GameObject origEquip, Transform toParent){
		if(equip == null){
			return;
		}
		if(toParent == null){
			return;
		}
		
		Vector3 position = origEquip.transform.localPosition;
		Quaternion rotation = origEquip.transform.localRotation;
		Vector3 scale = origEquip.transform.localScale;
		
		// An inactive equip is switched on and straight off again before reparenting, so it ends
		// inactive as it started.
		if(!equip.activeSelf){
			equip.SetActive(true);
			equip.SetActive(false);
		}
		
		
		equip.transform.parent = toParent;
		equip.transform.localPosition = position;
		equip.transform.localRotation = rotation;
		equip.transform.localScale = scale;
	}
	
	/// <summary>
	/// Same as ResetEquipToPlayer, but adds rotY degrees to the prefab's yaw. For example, a prefab
	/// yaw of 30 with rotY 90 gives 120.
	/// </summary>
	public static void EquipToPlayer(GameObject equip,GameObject origEquip,Transform toParent,int rotY){
		if(equip == null){
			return;
		}
		if(toParent == null){
			return;
		}
		
		Vector3 position = origEquip.transform.localPosition;
		Vector3 rotation = origEquip.transform.localRotation.eulerAngles;
		rotation.y += rotY;
		Vector3 scale = origEquip.transform.localScale;
		
		if(!equip.activeSelf){
			equip.SetActive(true);
			equip.SetActive(false);
		}
		
		
		equip.transform.parent = toParent;
		equip.transform.localPosition = position;
		equip.transform.localRotation = Quaternion.Euler(rotation);
		equip.transform.localScale = scale;
	}
	
	/// <summary>
	/// Puts the set back under this transform at identity, and its weapons back at their prefab
	/// poses relative to the set. A null set, such as an uncloned slot, throws inside the try and
	/// is ignored.
	/// </summary>
	void ResetTransform(WeaponSet set,WeaponSet origSet){
		try{
			set.transform.parent = this.transform;
			set.transform.localPosition = Vector3.zero;
			set.transform.localScale = Vector3.one;
			set.transform.localRotation = Quaternion.identity;
				
			if(set.weaponLeft != null){
				ResetEquipToPlayer(set.weaponLeft.gameObject,origSet.weaponLeft.gameObject,set.transform);
			}
			if(set.weaponRight != null){
				ResetEquipToPlayer(set.weaponRight.gameObject,origSet.weaponRight.gameObject,set.transform);
			}
		}catch(System.NullReferenceException){
			
		}
	}
	
	public void InitShort(){
		// Slots other than currentGear stay null until InitFull fills them.
		weaponSets = new WeaponSet[weaponSetsSource.Length];
		
		int i = currentGear;
		
		GameObject clone = GameObject.Instantiate(weaponSetsSource[i].gameObject);
		// Clones start inactive; ChangePreview activates the one shown.
		clone.SetActive(false);
		weaponSets[i] = clone.GetComponent<WeaponSet>();
		
		if(weaponSets[i].weaponRight != null){
			Vector3 rightRot = weaponSets[i].weaponRight.transform.localRotation.eulerAngles;
			weaponSets[i].weaponRight.transform.localRotation = Quaternion.Euler(rightRot);
		}
		if(weaponSets[i].weaponLeft != null){
			Vector3 leftRot = weaponSets[i].weaponLeft.transform.localRotation.eulerAngles;
			weaponSets[i].weaponLeft.transform.localRotation = Quaternion.Euler(leftRot);
		}
	}
	
	public void InitFull(){
		for(int i = 0; i < weaponSetsSource.Length; i++){
			// The current gear was already cloned by InitShort. Empty source slots are skipped and
			// stay null.
			if(i == currentGear){
				continue;
			}
			if(!weaponSetsSource[i]){
				continue;
			}
			
			GameObject clone = GameObject.Instantiate(weaponSetsSource[i].gameObject);
			clone.SetActive(false);
			weaponSets[i] = clone.GetComponent<WeaponSet>();

			if(weaponSets[i].weaponRight != null){
				Vector3 rightRot = weaponSets[i].weaponRight.transform.localRotation.eulerAngles;
				weaponSets[i].weaponRight.transform.localRotation = Quaternion.Euler(rightRot);
			}
			if(weaponSets[i].weaponLeft != null){
				Vector3 leftRot = weaponSets[i].weaponLeft.transform.localRotation.eulerAngles;
				weaponSets[i].weaponLeft.transform.localRotation = Quaternion.Euler(leftRot);
			}
		}
			
		// currentGear is still 0 here, so this first resets set 0 and then shows it again.
		ChangePreview(0);
		initted = true;
	}
	
	/// <summary>
	/// Sets the stance from the new gear, then resets and hides the old set before placing and
	/// showing the new one. When id equals currentGear, the same set is hidden and shown again. id
	/// must index a cloned set.
	/// </summary>
	void ChangePreview(int id){

		titleScreenCharacter.GetAnimator().SetInteger("Fighting Stance",(int)weaponSetsSource[id].fightingStance);
		
		ResetTransform(weaponSets[currentGear],weaponSetsSource[currentGear]);
		weaponSets[currentGear].gameObject.SetActive(false);
		
		if(preview){
			PlayerCostume costume = titleScreenCharacter.costume[titleScreenCharacter.currentCharacter].GetComponent<PlayerCostume>();
			if(weaponSets[id].weaponRight != null && weaponSetsSource[id].weaponRight != null){
				// Weapons go into the hands of the costume now selected, each turned 90 degrees
				// extra in yaw.
				EquipToPlayer(weaponSets[id].weaponRight.gameObject,weaponSetsSource[id].weaponRight.gameObject,costume.rightHand,90);
			}
			if(weaponSets[id].weaponLeft != null && weaponSetsSource[id].weaponLeft != null){
				EquipToPlayer(weaponSets[id].weaponLeft.gameObject,weaponSetsSource[id].weaponLeft.gameObject,costume.leftHand,90);
			}
		}else{
			ResetTransform(weaponSets[id],weaponSetsSource[id]);
		}
		
		weaponSets[id].gameObject.SetActive(true);
		currentGear = id;
	}
	
	void Update(){
		if(!initted){
			return;
		}
		
		// The id source depends on the mode, so switching preview changes which setting drives the
		// shown gear.
		int gearId = 0;
		if(preview){
			gearId = GearUseSystem.currentGearId;
		}else{
			gearId = RunnerHero.selectedWeaponSelect;
		}
		
		if(gearId != currentGear){
			ChangePreview(gearId);
		}
	}
}
