/*
 * Flies a boss projectile at one of the hero's lanes and kills the hero on whichever lane it
 * crosses. Reset and Update aim it at lane attackGrid and warn that lane each frame. When its
 * hero-relative z drops under one unit in front, the x offset picks the lane to kill. Backward
 * scenes mirror the z and x tests, and the projectile disables itself 10 units past the hero.
 */
using UnityEngine;

public class RunnerEnemyGridProjectile : MonoBehaviour
{
	public int attackGrid;
	
	public Transform deathObject;
	
	public bool useCurrentLane;

	public float moveSpeed = 50.0f;
	
	public PlayerDeath playerDeath = PlayerDeath.Projectile;

	/// <summary>
	/// Hero-relative position from the first frame after Reset, zero while unrecorded; its z must
	/// show a start at or in front of the hero for a hit to count.
	/// </summary>
	Vector3 lastGetTransformPoint = Vector3.zero;
	
	bool passThroughGrid;
	
	public void SpawnDeathObject()
	{
		if (deathObject == null)
			return;
		
		Transform newDeathObject = Transform.Instantiate(deathObject);
		newDeathObject.transform.position = this.transform.position;
		newDeathObject.gameObject.SetActive(true);
	}
	
	public void Reset()
	{
		passThroughGrid = false;
		lastGetTransformPoint = Vector3.zero;
		this.transform.LookAt(RunnerHero.current.GetLanePosition(attackGrid) + Vector3.up * 3.0f);
	}
	
	bool CanDetectDamage()
	{
		Vector3 position = RunnerHero.current.GetTransformPoint(this.transform.position);
		return CanDetectDamage(position);
	}
	
	bool CanDetectDamage(Vector3 distance)
	{
		if (distance.y < -5.0f)
			return false;
		
		return true;
	}
	
	void DetectIfDamage(Vector3 distance)
	{
		if (!CanDetectDamage(distance))
			return;
		
		if (RunnerHero.current.BackwardScene())
			distance *= -1.0f;

		// An offset beyond one unit to either side selects a side lane, and anything within ±1
		// selects the middle; x = 1.4 kills on Right.
		if (distance.x > 1.0f)
		{
			RunnerHero.current.KillOnLane(playerDeath, LanePosition.Right);
		}
		else if (distance.x < -1.0f)
		{
			RunnerHero.current.KillOnLane(playerDeath, LanePosition.Left);
		}
		else
		{
			RunnerHero.current.KillOnLane(playerDeath, LanePosition.Middle);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (useCurrentLane)
		{
			// Retargets at the first lane flagged for the current position and skips movement for
			// this frame.
			useCurrentLane = false;
			bool[] lanes = RunnerHero.current.GetLaneBoolInPosition(this.transform.position);
			for (int i = 0; i < lanes.Length; i++)
			{
				if (lanes[i])
				{
					attackGrid = i;
					return;
				}
			}
		}
		if (!passThroughGrid)
			this.transform.LookAt(RunnerHero.current.GetLanePosition(attackGrid) + Vector3.up * 3.0f);

		this.transform.Translate(( Vector3.forward * moveSpeed * Time.deltaTime * RunnerHero.current.GetMovementSpeed()), Space.Self);
		
		Vector3 distance = RunnerHero.current.GetTransformPoint(this.transform.position);
		
		if (!passThroughGrid)
		{
			RunnerHero.current.AlertOnLane(attackGrid);

			if (lastGetTransformPoint == Vector3.zero)
			{
				lastGetTransformPoint = distance;
			}
			else
			{
				// passThroughGrid makes this hit test run only once, and afterwards steering
				// stops.
				if (!RunnerHero.current.BackwardScene() && lastGetTransformPoint.z >= 0.0f
				 || RunnerHero.current.BackwardScene() && lastGetTransformPoint.z <= 0.0f)
				{
					
					if (!RunnerHero.current.BackwardScene() && distance.z < 1.0f
					 || RunnerHero.current.BackwardScene() && distance.z > -1.0f)
					{
						passThroughGrid = true;
						DetectIfDamage(RunnerHero.current.GetTransformPointNotModel(this.transform.position));
					}
				}
			}
		}
		
		if (!RunnerHero.current.BackwardScene() && distance.z < -10.0f
		 || RunnerHero.current.BackwardScene() && distance.z > 10.0f)
		{
			KillImmediate();
		}
	}

	void KillImmediate()
	{
		this.gameObject.SetActive(false);
	}
	
	private void OnEnable()
	{
		passThroughGrid = false;
	}
}
