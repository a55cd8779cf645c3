/*
 * One step of an intro chain. While enabled, it hides the hero's parent object and holds fog at 20
 * to 30. EndIntro hands over to nextIntro or, on the last step, marks the intro finished and
 * restores the hero.
 */
using UnityEngine;

public class RunnerIntro : MonoBehaviour
{
	public static bool IntroEnded = false;
	public GameObject nextIntro;
	public AudioSource[] SFXSound;
	public AudioSource SFXSoundStop;
	bool started;

	private int SFXSoundId = 0;

	public void OnEnable()
	{
		AudioListener.pause = false;
		
		// started is per object, so only this object's first enable clears IntroEnded.
		if (!started)
			IntroEnded = false;

		started = true;

		StartIntro();
	}

	public void PlaySFXStop()
	{
		SFXSoundStop.Stop();
	}

	public void PlaySFX()
	{
		if (SFXSound.Length > 0 && SFXSound[SFXSoundId].enabled)
			SFXSound[SFXSoundId].Play();
		// The index advances even when the clip is disabled, so successive calls map to clips in
		// order.
		SFXSoundId ++;
	}
	
	public void StartIntro()
	{
		if (RunnerHero.current)
			RunnerHero.current.transform.parent.gameObject.SetActive(false);
	}
	
	private void Update()
	{
		RenderSettings.fogStartDistance = 20.0f;
		RenderSettings.fogEndDistance = 30.0f;
		
		if (RunnerHero.DebugMode && Input.GetMouseButton(0))
			EndIntro();
	}
	
	public void EndIntro()
	{
		this.gameObject.SetActive(false);
		
		if (nextIntro != null)
		{
			nextIntro.SetActive(true);
		}
		else
		{
			RunnerHero.FirstPlay = false;
			TutorialObject.tutorialSkip = false;
			IntroEnded = true;
			
			if (RunnerHero.current)
			{
				RunnerHero.current.FogReset();
				RunnerHero.current.transform.parent.gameObject.SetActive(true);
				RunnerHero.current.RemoveMovementSpeed();
				RunnerHero.current.TeleportToGround();
			}
		}
		try
		{
		}
		catch (System.NullReferenceException e)
		{
			
		}
	}
}
