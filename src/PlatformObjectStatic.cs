/*
 * Pooled obstacle or crate that is hidden instead of destroyed and resets itself when shown again.
 * OnEnable and DestroyMe set initialize, so the next Update shows an alert balloon for pitfalls
 * and reruns Awake to re-enable the collider and reapply the crate spawn lag. Spawned objects hide
 * themselves once they fall behind the hero or the scene runs backward.
 */
using UnityEngine;

public class PlatformObjectStatic : MonoBehaviour
{
	private void OnEnable()
	{
		this.initialize = true;
	}

	private void Awake()
	{
		this.initialize = false;
		if (this.crate)
		{
			if (this.spawnOffsetLag == 0f)
			{
				// A crate with no lag set defaults to 0.4 s; the shared spawn lag is only raised
				// to it, never lowered.
				this.spawnOffsetLag = 0.4f;
			}
			if (RunnerEnemySpawner.spawnLag < this.spawnOffsetLag)
			{
				RunnerEnemySpawner.spawnLag = this.spawnOffsetLag;
			}
		}
		if (base.GetComponent<Collider>())
		{
			base.GetComponent<Collider>().enabled = true;
		}
	}

	public void Disable()
	{
		if (!this.crate)
		{
			return;
		}
		if (base.GetComponent<Collider>())
		{
			base.GetComponent<Collider>().enabled = false;
		}
	}

	public void Smash()
	{
		if (!this.crate)
		{
			return;
		}
		base.gameObject.SetActive(false);
		RunnerHero.current.SmashEffect(base.transform.position);
	}

	public bool IsPillar()
	{
		return this.crate && this.platformState == PlatformState.Normal;
	}

	private void Update()
	{
		if (RunnerHero.current.IsBombScreen())
		{
			this.DestroyMe();
			return;
		}
		if (this.initialize)
		{
			if (this.pitfall && !this.noPopup)
			{
				// An explicit alert state overrides the balloon chosen from platformState.
				if (this.alertState != AlertState.Default)
				{
					RunnerHero.current.AlertBalloon(base.transform.position, this.alertState);
				}
				else
				{
					RunnerHero.current.AlertBalloon(base.transform.position, this.platformState);
				}
			}
			this.Awake();
		}
	}

	private void FixedUpdate()
	{
		if (!this.spawned)
		{
			return;
		}
		// Example: with destroyOffset 0, hiding happens 10 units further behind than the base
		// destroy distance.
		if (RunnerHero.current.GetTransformPoint(base.transform.position).z < RunnerHero.DestroySpawnDistance() + this.destroyOffset - 10f)
		{
			this.DestroyMe();
		}
		// Runs on every physics step while spawned, including the step in which the object is
		// hidden.
		RunnerHero.current.AllowCameraRotate(false);
		if (RunnerHero.current.BackwardScene())
		{
			this.DestroyMe();
		}
	}

	private void DestroyMe()
	{
		base.gameObject.SetActive(false);
		this.initialize = true;
	}

	public PlatformState platformState;

	public AlertState alertState;

	public Transform innerObject;

	public Transform spawnGap;

	public bool pitfall;

	public bool spawned;

	public bool randomFlipX;

	public bool randomFlipZ;

	public bool randomRotY;

	public bool crate;

	public float destroyOffset;

	public float spawnOffsetLag;

	public bool noPopup;

	private bool initialize = true;
}
