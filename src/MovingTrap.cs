/*
 * Runs a pooled trap that fires once when the hero comes within range. OnEnable resets the trap
 * and plays its animation, and the first Update stops the animation and particles again. When the
 * trap's z in hero space, minus 12, is below GetDistancePlay, Update plays the start sound,
 * restarts the animation and particles, and sets ended. After that it waits until the trap passes
 * DestroySpawnDistance and deactivates it. A bomb screen or backward scene deactivates it at once.
 */
using UnityEngine;

public class MovingTrap : MonoBehaviour {
	public ParticleSystem particle;
	public float distancePlay = 15;
	public bool randomFlipX = false;
	public AudioClip trapStart;
	public AudioClip trapEnd;
	public Animation anim;
	public bool manualTrapStart = false;
	public bool manualParticleStart = false;
    private bool ended = false;
    private bool spotAudioListenerAssigned = false;
    private bool rebootAnim = false;

    public bool HasEndedOrNearEnd()
    {
        if (HasEnded())
            return true;

        if (anim != null)
        {
            // Looks up the default clip's state by name, so anim.clip must be set.
            AnimationState state = anim[anim.clip.name];

            if (!anim.isPlaying)
            {
                return true;
            }

            if (state.time < state.length * 0.4f && state.time > state.length * 0.8f)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasEnded()
    {
        if (anim != null)
        {
            // Not ended while the animation is still playing, even once the trap has fired.
            if (anim.isPlaying)
            {
                return false;
            }
        }
        return ended;
    }

    public void SmallQuake()
    {
        RunnerHero.current.QuakeWeak();
        RunnerHero.Vibrate();
    }
    public void HeavyQuake()
    {
        CustomQuake(1);
        RunnerHero.Vibrate();
    }
    public void CustomQuake(int strength)
    {
        RunnerHero.current.Quake(strength);
        RunnerHero.Vibrate();
    }

	public void PlayTrapStartSound()
	{
        if (GameSettings.GetSound())
		{
			if (trapStart != null)
			{
				GetComponent<AudioSource>().PlayOneShot(trapStart);

			}
		}
	}

	public void PlayTrapEndSoundButDontEnd()
	{
        if (GameSettings.GetSound())
		{
			if (trapEnd != null)
			{
				RunnerHero.PlaySound(trapEnd,transform);

			}
		}
	}

	public void PlayTrapEndSound()
	{
        if (GameSettings.GetSound())
		{
			if (trapEnd != null)
			{
				GetComponent<AudioSource>().Stop();
				RunnerHero.PlaySound(trapEnd,transform);
				
			}
		}
	}
    private void ShakeScreen()
	{
        RunnerHero.current.Quake();
        RunnerHero.Vibrate();
	}

	void Awake()
	{
		if (anim == null && GetComponent<Animation>() != null)
		{
			anim = GetComponent<Animation>();
		}
	}

	void OnEnable()
	{
        rebootAnim = true;
        ended = false;
        // Any null or missing reference in this block ends it early without an error, so later
        // steps such as the alert may be skipped.
        try
        {
            if (anim != null)
            {
                anim.Play();
            }
            if (particle != null)
            {
                particle.Stop();
            }
            if (randomFlipX)
            {
                // Flips the x scale on a coin toss. The flip is applied to the current scale, so
                // the sign keeps changing at random across reuses.
                transform.localScale = new Vector3(transform.localScale.x * (Random.Range(0, 2) == 0 ? 1 : -1), transform.localScale.y, transform.localScale.z);
            }

            if (RunnerHero.current != null)
            {
                PlatformObjectStatic platform = GetComponentInChildren<PlatformObjectStatic>();
                if (platform != null)
                {
                    AlertState state = (AlertState)platform.platformState;
                    // The child platform's state is cast to an AlertState and passed with the
                    // trap's position to AlertBalloon.
                    RunnerHero.current.AlertBalloon(transform.position, state, this);
                }
            }
        }
        catch (System.NullReferenceException)
        { }
        catch (UnityEngine.MissingReferenceException)
        { }
	}

    private float GetDistancePlay()
    {
        // Example: a distancePlay of 15 becomes 20, and a spawn count of 50 scales it by 1.5 to
        // 30.
        float moveDistance = distancePlay + 5;

        moveDistance *= 1 + RunnerHero.current.GetSpawnCountForSpeed() * .01f;
        return moveDistance;
    }
	void Update()
	{
        if (RunnerHero.current.IsBombScreen())
        {
            DestroyMe();
            return;
        }
        // OnEnable sets rebootAnim, so the first Update after each enable stops what OnEnable
        // started.
        if (rebootAnim)
        {
            try
            {
                if (anim != null)
                {
                    anim.Stop();
                }
                if (particle != null)
                {
                    particle.Stop();
                }
                rebootAnim = false;
            }
            catch (System.NullReferenceException)
            { }
        }
		if (RunnerHero.current.BackwardScene())
        {
			DestroyMe();
			return;
        }
		Vector3 positionCache = RunnerHero.current.GetTransformPoint(transform.position);
		if (ended)
		{
			// Once fired, the trap stays active until it passes this distance, then it is
			// deactivated.
			if (positionCache.z < RunnerHero.DestroySpawnDistance())
			{
				DestroyMe();
			}
			return;
		}
        float magicNumberForBackground = 12;

        positionCache.z -= magicNumberForBackground;

		// With a spawn count of 0 the range is 20, so a trap at z 30 is compared as 18 against 20
		// and fires.
		if (positionCache.z < GetDistancePlay())
		{
            // When manualTrapStart is set, the sound is skipped here; PlayTrapStartSound plays the
            // same clip on request.
            if (!manualTrapStart && GameSettings.GetSound() && trapStart != null && GameSettings.GetSound())
			{
				GetComponent<AudioSource>().PlayOneShot(trapStart);
			}
			ended = true;
            try
            {
                if (anim != null)
                {
                    anim.Stop();
                    anim.Play();
                }
                if (particle != null)
                {
                    particle.Stop();
                    if (!manualParticleStart)
                    {
                        particle.Play();
                    }
                }
            }
            catch (System.NullReferenceException)
            {}

		}
	}

	/// <summary>
	/// Deactivates the object instead of destroying it, so it can be enabled again and OnEnable
	/// resets it.
	/// </summary>
	private void DestroyMe()
	{
        gameObject.SetActive(false);
	}

	private void StartParticle()
	{
		if (particle == null)
		{
			return;
		}
		particle.Stop();
		particle.Play();
	}
}
