/*
 * Plays UI sound clips through the attached AudioSource, either through static shortcuts on the
 * current instance or through instance methods that UI events can call. Play drops any request
 * that arrives within 0.01 seconds of the previous one, and stays silent when sound is off in
 * GameSettings.
 */
using UnityEngine;

public class UISoundLibrary : MonoBehaviour {
	
	public static UISoundLibrary current;
		
	public AudioClip audioDown;
	public AudioClip audioUp;
	public AudioClip audioSwipe;
	public AudioClip audioProgress;
	public AudioClip audioOkay;
	public AudioClip audioWrong;
	public AudioClip audioCancel;
	public AudioClip audioClose;
	public AudioClip audioOpen;
	
	AudioClip lastPlayedAudio;
	float lastPlayed = -1f;
	
	/// <summary>
	/// Both the constructor and Awake register the instance: the constructor always overwrites
	/// current, while Awake only fills it when it is empty.
	/// </summary>
	public UISoundLibrary(){
		current = this;
	}
	
	void Awake(){
		if( current == null){
			current = this;
		}
	}
	
	
	public void Play(AudioClip clip){
		// lastPlayed starts at -1, so the first call always plays, and a second call in the same
		// frame sees an equal Time.time and is dropped. The timestamp is updated even when sound
		// is off.
		if( lastPlayed > 0f && lastPlayed + 0.01f >= Time.time){
			return;
		}
		lastPlayed	=	Time.time;
		lastPlayedAudio = clip;
		if( GameSettings.GetSound())
			GetComponent<AudioSource>().PlayOneShot(clip);
	}
	
	public static void PlayDown(){
		current.Play(current.audioDown);
	}
	public static void PlayUp(){
		current.Play(current.audioUp);
	}
	public static void PlaySwipe(){
		current.Play(current.audioSwipe);
	}
	public static void PlayProgress(){
		current.Play(current.audioProgress);
	}
	public static void PlayOkay(){
		current.Play(current.audioOkay);
	}
	public static void PlayCancel(){
		current.Play(current.audioCancel);
	}
	public static void PlayClose(){
		current.Play(current.audioClose);
	}
	public static void PlayOpen(){
		current.Play(current.audioOpen);
	}
	public static void PlayWrong(){
		current.Play(current.audioWrong);
	}
	public void Swipe( Vector2 swipe ){
		
	}
	
	public void PlayDirectDown(){
		Play(audioDown);
	}
	public void PlayDirectUp(){
		Play(audioUp);
	}
	public void PlayDirectSwipe(){
		Play(audioSwipe);
	}
	public void PlayDirectProgress(){
		Play(audioProgress);
	}
	public void PlayDirectOkay(){
		Play(audioOkay);
	}
	public void PlayDirectCancel(){
		Play(audioCancel);
	}
	public void PlayDirectClose(){
		Play(audioClose);
	}
	public void PlayDirectOpen(){
		Play(audioOpen);
	}
	public void PlayDirectWrong(){
		Play(audioWrong);
	}
}
