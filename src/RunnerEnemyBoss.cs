/*
 * Runs a boss fight on the hero's three lanes. Update calls UpdateAttack, which counts down
 * nextAttack and alternates between starting a random wind-up state and triggering the slash. It
 * then calls CheckAttack, which reads two animator layers: an alert state arms justPrepared and
 * warns lanes, and the matching attack state then fires a projectile volley or a direct lane kill.
 * Attacks raise a counter that eventually makes the boss attackable, and Damage resets it. Bosses
 * allowed to move glide between three lane offsets at random intervals.
 */
using UnityEngine;

public class RunnerEnemyBoss : MonoBehaviour
{
	/// <summary>
	/// Set when a boss is enabled, so it points at the most recently enabled boss; other scripts
	/// reach the active boss through it.
	/// </summary>
	public static RunnerEnemyBoss current = null;

	public string bossName = string.Empty;

	public RunnerEnemy runnerEnemy;
	public BossAttackData[] bossAttack;
	public BossAttackData[] bossGridAlert;
	public BossVulnerableData[] bossVulnerable;

	private bool readyToAttack = true;
	public static bool InstantKill = false;

	public GameObject laneParticle;
	public SpawnableData laneProjectile;

	public bool bossIsInudoro;
	public bool bossAttackIsParticleOnly;
	public bool bossCanMoveLane;
	public bool bossCanOnlyShootInfront = true;

	public Transform projectileSpawner;
	public GameObject preprojectileParticle;

	public GameObject teleportStartParticle;
	public GameObject teleportEndParticle;

	public bool doesFaintAttacks;

	public float attackSpeedStart = 0.8f;
	private float attackSpeed = 0.8f;
	private float nextAttack = 1.5f;
	private float nextLaneSwitch = 5.0f;

	private float attackUsed;

	public int attackTillOpenMax = 1;
	/// <summary>
	/// Attacks fired since the last Damage; when it is above attackTillOpenMax at a countdown's
	/// end, the boss becomes attackable. With the default max of 1, Start's value of 1 needs one
	/// attack, while after Damage (0) two are needed.
	/// </summary>
	private int attackTillOpen;

	private int attacksTillJump = 5;

	private float attackSpeedIncrease = 0.015f;

	private int lastAttack;

	private float currentPositionX;

	bool[] projectileLaneTo = {false, true, false};

	bool afterIntro;

	/// <summary>
	/// Set when a slash ends a cycle; the next attack that fires replaces the 1.5 second pause with
	/// 0.8.
	/// </summary>
	bool justEndedAttack;

	/// <summary>
	/// Unity may construct MonoBehaviours more than once, and for prefabs too, so this registration
	/// runs when the boss is enabled, not per construction.
	/// </summary>
	void OnEnable()
	{
		current = this;
		InstantKill = false;
	}
	
	public void Restart()
	{
		afterIntro = false;
	}
	
	public void PopupBossSplash()
	{
		// FinishedPopup lets the splash show only once, but afterIntro is set on every call, and
		// UpdateAttack waits for it.
		if (!HudSystem.FinishedPopup)
		{
			HudSystem.FinishedPopup = true;
			RunnerHero.current.hudSystem.UseBossBattleEffect(bossName);
		}
		afterIntro = true;
	}
	
	private void Awake()
	{
		if (laneProjectile.spawnObject != null)
		{
			laneProjectile.Init();
			laneProjectile.spawnObject.SetActive(false);
		}
	}

	// Use this for initialization
	private void Start()
	{
		attackTillOpen = attackTillOpenMax;
		attackSpeed = attackSpeedStart;
		nextAttack = 2.0f;
	}
	
	public void Damage()
	{
		// The next attack comes after the current attackSpeed, and attackSpeed then grows by
		// attackSpeedIncrease, lengthening later waits slightly after each hit.
		attackTillOpen = 0;
		this.runnerEnemy.SetAttackable(false);
		nextAttack = attackSpeed;
		attackSpeed += attackSpeedIncrease;
		
		this.runnerEnemy.enemyAnimator.Play("Intro", 1);
		
		this.runnerEnemy.ActivateState(RunnerEnemy.m_PrepareSlash, 0, true);
		this.runnerEnemy.ActivateState(RunnerEnemy.m_Slash, false);
	}
	
	void UpdateAttack()
	{
		if (!afterIntro)
			return;
		
		nextAttack -= Time.deltaTime;

		if (RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.F10))
			nextAttack = 0.0f;
		
		if (nextAttack <= 0.0f)
		{
			if (attackTillOpen > attackTillOpenMax || (RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.F10)))
			{
				this.runnerEnemy.SetAttackable(true);
			}
			
			if (readyToAttack)
			{
				// Draws 1 to 7 until the value differs from lastAttack, so no wind-up variant
				// plays twice in a row.
				int attack = 0;
				do
				{
					UnityEngine.Random.seed += 13;
					attack = UnityEngine.Random.Range(1,8);
				}
				while (attack == this.lastAttack);
				this.lastAttack = attack;
				
				this.runnerEnemy.ActivateState(RunnerEnemy.m_PrepareSlash, this.lastAttack, true);
				if (!bossIsInudoro)
					this.runnerEnemy.m_PrepareSlash_bool = true;

				if (this.preprojectileParticle != null)
					this.preprojectileParticle.SetActive(true);
			}
			else
			{
				this.runnerEnemy.ActivateState(RunnerEnemy.m_Slash, true);
				this.runnerEnemy.m_Slash_bool = true;
			}

			if (RunnerHero.current.isDying)
			{
				this.runnerEnemy.ActivateState(RunnerEnemy.m_Slash, true);
				this.runnerEnemy.m_Slash_bool = true;
			}
			
			
			if (readyToAttack)
			{
				// The wait from wind-up to slash is attackSpeed, or 1.5 times that once the hero's
				// spawn count passes 20; a slash is followed by a 1.5 second pause.
				if (RunnerHero.current.GetSpawnCount() <= 20)
					nextAttack = attackSpeed;
				else
					nextAttack = attackSpeed * 1.5f;
				
				readyToAttack = false;
			}
			else
			{
				readyToAttack = true;
				justEndedAttack = true;
				nextAttack = 1.5f;
			}
			// Each countdown shortens attackSpeed. Bosses starting above 0.3 are floored at 0.6,
			// so 0.8 reaches the floor after 14 countdowns, while faster starters have no floor.
			attackSpeed -= attackSpeedIncrease;
			
			if (attackSpeedStart > 0.3f)
			if (attackSpeed < 0.6f)
				attackSpeed = 0.6f;
		}
	}
	
	bool justPrepared;

	void CheckAttack()
	{
		AnimatorStateInfo[] stateInfo = new AnimatorStateInfo[2];
		stateInfo[0] = this.runnerEnemy.enemyAnimator.GetCurrentAnimatorStateInfo(0);
		stateInfo[1] = this.runnerEnemy.enemyAnimator.GetCurrentAnimatorStateInfo(1);

		foreach (BossAttackData attack in bossAttack)
		{
			// justPrepared lets each alert arm only one attack; it is cleared when an attack state
			// fires.
			if (justPrepared)
			if (stateInfo[attack.layer].IsName(attack.state))
			{
				if (laneProjectile.spawnObject != null)
				{
					// With doesFaintAttacks set, a 1 in 6 roll skips the volley, keeping the
					// warning particle up and pulling the next lane switch to 0.1 seconds.
					if (doesFaintAttacks && Random.Range(0, 6) == 0)
					{
						preprojectileParticle.SetActive(true);
						nextLaneSwitch = 0.1f;
					}
					else
					{
						if (preprojectileParticle != null)
							preprojectileParticle.SetActive(false);

						if (bossCanOnlyShootInfront)
							projectileLaneTo = RunnerHero.current.GetLaneBoolInPosition(this.transform.position);

						for (int i = 0; i < projectileLaneTo.Length; i++)
						{
							if (projectileLaneTo[i])
							{
								GameObject projectileGO = laneProjectile.GetSpawn();
								RunnerEnemyGridProjectile projectile = projectileGO.GetComponent<RunnerEnemyGridProjectile>();
								projectile.attackGrid = i;
								projectile.Reset();
								projectileGO.transform.position = projectileSpawner.transform.position;
								projectileGO.SetActive(true);
								
								projectileGO.transform.position = projectileSpawner.transform.position;
							}
						}
					}
				}
				else
				{
					// Bosses without a projectile show lane particles and, unless
					// bossAttackIsParticleOnly is set, kill the hero on the attack's lanes.
					RunnerHero.current.GenerateLaneParticle(attack.laneAttack, laneParticle);
					
					if (!bossAttackIsParticleOnly)
						RunnerHero.current.KillOnLane(this.runnerEnemy.playerDeath, attack.laneAttack);
				}

				projectileLaneTo = RunnerHero.current.GetLaneBool(Random.Range(0, 3));
				
				attackTillOpen++;
				attackUsed++;
				
				if (justEndedAttack)
				{
					justEndedAttack = false;
					readyToAttack = true;
					nextAttack = 0.8f;
				}
				justPrepared = false;
			}
		}
		
		foreach (BossAttackData gridAlert in bossGridAlert)
		{
			if (stateInfo[gridAlert.layer].IsName(gridAlert.state))
			{
				// Projectile bosses warn the same lanes the volley will target, so the alert and
				// the shot agree.
				justPrepared = true;

				if (this.laneProjectile.spawnObject != null)
				{
					if (bossCanOnlyShootInfront)
						projectileLaneTo = RunnerHero.current.GetLaneBoolInPosition(this.transform.position);

					RunnerHero.current.AlertOnLane(projectileLaneTo);
				}
				else
				{	
					RunnerHero.current.AlertOnLane(gridAlert.laneAttack);
				}
			}
		}
		
		
		bool wasVulnerable = false;
		foreach (BossVulnerableData vulnerable in bossVulnerable)
		{
			if (stateInfo[vulnerable.layer].IsName(vulnerable.state))
			{
				wasVulnerable = true;
			}
		}
	}
	
	private void Update()
	{
		if (bossIsInudoro)
			runnerEnemy.playerModel.transform.localPosition = new Vector3(Mathf.Sin(Time.time * 3.0f) * 0.051f + 0.1f, Mathf.Cos(Time.time * 2.0f) * 0.1f - 0.1f);
		
		if (InstantKill)
		{
			runnerEnemy.KillImmediate();
			InstantKill = false;
			return;
		}
		// Nothing below runs while either the boss or the hero is dying.
		if (runnerEnemy.isDying)
		{
			this.runnerEnemy.SetAttackable(false);
			return;
		}
		else if (RunnerHero.current.isDying)
			return;
		
		UpdateAttack();
		
		CheckAttack();
		
		if (!bossCanMoveLane)
			return;

		UpdateMove();
		
		// Lane switches come every 0.5 to 2 seconds, and each one adds half a second to the attack
		// countdown.
		if (nextLaneSwitch >= 0.0f)
		{
			nextLaneSwitch -= Time.deltaTime;
		}
		else
		{
			nextAttack += 0.5f;
			nextLaneSwitch = UnityEngine.Random.Range(0.5f, 2.0f);
			
			RandomizeLanePosition();
		}
	}
	
	void RandomizeLanePosition()
	{
		switch (UnityEngine.Random.Range(0, 3))
		{
			case 0:
				currentPositionX = -RunnerHero.laneWidth;	
			break;
			case 1:
				currentPositionX = 0.0f;
			break;
			case 2:
				currentPositionX = RunnerHero.laneWidth;
			break;
		}
	}
	
	void UpdateMove()
	{
		Vector3 newPosition = this.runnerEnemy.originalLocalPosition;
		newPosition.x = currentPositionX;
		// A Lerp factor of deltaTime times 10 covers about a sixth of the remaining gap per frame
		// at 60 fps.
		this.runnerEnemy.originalLocalPosition = Vector3.Lerp(this.runnerEnemy.originalLocalPosition, newPosition, Time.deltaTime * 10.0f);
	}
}
