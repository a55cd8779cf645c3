/*
 * A reusable sound emitter: Assign marks it in use, binds it to an owner transform and activates
 * it. LateUpdate then keeps it on the owner and calls UnAssign once the owner is destroyed or
 * inactive. Assign and PlayAudio each start a one-second window in which LateUpdate neither
 * follows nor releases.
 */
using UnityEngine;

public class SpotAudioListener : MonoBehaviour {
	public int audioNumber;
    public Transform transformOwner;
	float allowSoundOff = 0;
	public bool usable = true;

	//as 3d audio
	public void Assign(int newAudioNumber, Transform trans)
	{
		usable = false;
		audioNumber = newAudioNumber;
		transformOwner = trans;
		Debug.Log ("assigned" + trans.name);
		transform.position = transformOwner.position;
		allowSoundOff = Time.realtimeSinceStartup + 1;
		gameObject.SetActive(true);
	}

	public void PlayAudio(AudioClip clip)
	{
		allowSoundOff = Time.realtimeSinceStartup + 1;
		gameObject.SetActive(true);
		GetComponent<AudioSource> ().PlayOneShot(clip);
	}

    /// <summary>
    /// if not usable, follow as long as necessary lol
    /// </summary>
	void LateUpdate()
	{
		if (usable)
			return;
		
		if (allowSoundOff>Time.realtimeSinceStartup)
			return;
		
		if (transformOwner!=null)
		{
			transform.position = transformOwner.position;
			if(!transformOwner.gameObject.activeInHierarchy)
			{
				UnAssign();
			}
        }
		else
            UnAssign();
    }
	
	public void UnAssign()
	{
		// Release is refused while a clip plays, so LateUpdate retries each frame until the clip
		// ends.
		if (GetComponent<AudioSource>().isPlaying)
			return;
		
		transformOwner = null;
		usable = true;
	}	
}
