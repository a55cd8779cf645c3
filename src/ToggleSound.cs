/*
 * Plays a UI sound each time the Toggle on the same object changes value. RequireComponent makes
 * sure GetComponent finds that Toggle.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleSound : MonoBehaviour {
	
	Toggle toggle;
	
	public UISoundLibraryEnum soundToPlay;
	
	void Start () {
		toggle = GetComponent<Toggle>();
		// One listener is added, chosen by soundToPlay at Start, so later changes to the field
		// have no effect. The listener ignores the new value, so the sound plays for both on and
		// off. An enum value without a case adds no listener and the toggle stays silent.
		switch(soundToPlay){
		case UISoundLibraryEnum.PlayDown:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayDown();});
			break;
		case UISoundLibraryEnum.PlayUp:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayUp();});
			break;
		case UISoundLibraryEnum.PlaySwipe:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlaySwipe();});
			break;
		case UISoundLibraryEnum.PlayProgress:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayProgress();});
			break;
		case UISoundLibraryEnum.PlayOkay:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayOkay();});
			break;
		case UISoundLibraryEnum.PlayCancel:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayCancel();});
			break;
		case UISoundLibraryEnum.PlayClose:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayClose();});
			break;
		case UISoundLibraryEnum.PlayOpen:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayOpen();});
			break;
		case UISoundLibraryEnum.PlayWrong:
			toggle.onValueChanged.AddListener((a) => {UISoundLibrary.PlayWrong();});
			break;
		}
	}
}
