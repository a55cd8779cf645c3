/*
 * Runs one enemy in a lane-based runner: it sets itself up, tracks where it stands relative to the
 * hero (RunnerHero.current) every frame, attacks, reacts to obstacles, and is removed by a slash,
 * a shuriken, a bomb screen, a timer, going off screen or leaving range. Update is the hub: it
 * turns the hero-local position into the attack-prepare, all-lanes attack, pass-by damage and
 * cleanup checks. KillMe handles a hit; KillImmediate and KillMeForce deactivate the object and
 * set restartVariables, so the next Update after the object is active again runs RestartVariables.
 * Static lists shared by every enemy track locked enemies and a capped roster of live ones.
 * Animator parameters are cached as static hashes, and bools raised together with their _bool flag
 * are cleared in LateUpdate, so each lasts one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RunnerEnemy : MonoBehaviour
{
#pragma warning disable 618
    /// <summary>
    /// Static, so it is shared by all enemies: LockEnemy sets it on every new lock and nothing in
    /// this class clears it.
    /// </summary>
    public static bool justLocked;
    /// <summary>
    /// Absolute Time.time until which a fresh lock counts as recent; LockEnemy sets it to half a
    /// second after the lock.
    /// </summary>
    public static float autoAttackTill;
    public static int distanceActivation = 40;
    /// <summary>
    /// Shared by every enemy, so once one enemy has played its win clip in EnemyWin, no other enemy
    /// does while the flag stays set.
    /// </summary>
    static bool winVoiced = false;

    /// <summary>
    /// Enemies currently locked. LockEnemy adds to it and UnlockEnemy removes, both guarded by
    /// isLocked, so an enemy appears at most once.
    /// </summary>
    public static List<RunnerEnemy> lockedEnemies = new List<RunnerEnemy>();
    /// <summary>
    /// Roster of live enemy objects. Start registers each enemy, KillMe and KillImmediate remove
    /// it, and KillAllEnemies walks it.
    /// </summary>
    public static List<GameObject> remainingEnemies = new List<GameObject>();
    /// <summary>
    /// Cap on remainingEnemies; an enemy that starts while the roster already holds this many
    /// deactivates itself at once.
    /// </summary>
    public static int maxEnemy = 50;

    public bool autoAlertLane;
    /// <summary>
    /// Per-life copy of autoAlertLane. While true, Update warns the hero's lane every frame;
    /// DetectIfDamage turns it off once the enemy has passed.
    /// </summary>
    bool autoAlertLaneCurrent;

    public bool isJumper;
    /// <summary>
    /// Highest animator layer index on which RestartVariables replays Intro before Restart is
    /// triggered; negative means only the trigger is sent.
    /// </summary>
    public int canManualMecanimRestart = -1;

    public RunnerEnemyBoss enemyBoss;
    public RunnerEnemyProjectile ShootsProjectile;
    public bool cinematicDeath;
    public EnemyPatternSystem patternObject;
    public Transform playerModel;
    public Transform playerModelRenderer;
    public Animator enemyAnimator;
    public Transform rootBone;
    public Transform lockTransform;
    public ParticleSystem particleObject;
    public GameObject attackableTransform;
    public int deathAnimations;
    public bool clashable;
    public bool specialEnemy;
    public bool allLanesAttack;
    public bool lowerChanceOfVoice;
    public bool canAttack = true;
    public bool patternAfterPrepare;
    public bool appearAfterPrepare;
    public bool canBeKilled = true;
    public bool canDestroyDoodads = false;
    public bool attackable = true;
    /// <summary>
    /// Working copy of attackable, changed by SetAttackable and reset by RestartCurrent; LockEnemy
    /// refuses to lock while it is false.
    /// </summary>
    bool attackableCurrent = true;
    public bool hasPreAttack = false;
    public bool hasPreAttackAll = false;
    /// <summary>
    /// Platform state the hero must be in for a slash to land; Normal means no requirement.
    /// KillPlayer also needs a real touch only when this is Normal.
    /// </summary>
    public PlatformState attackableState;
    /// <summary>
    /// Platform state that lets the hero dodge this enemy in KillPlayer; Normal disables the dodge
    /// check.
    /// </summary>
    public PlatformState evadeableState;
    public PlayerDeath playerDeath = PlayerDeath.Mook;
    public Transform breakableArmor;
    public ParticleSystem armorParticle;
    public bool avoidObstacles = true;
    public bool canRandomSpawn = true;
    /// <summary>
    /// Starting life, copied into currentLife. Every hit that finds more than one life left only
    /// stuns the enemy.
    /// </summary>
    public int life = 1;
    public float allLanesAttackDistance = 5f;
    /// <summary>
    /// Half-width of the hero-local z window in which an allLanesAttack enemy slashes whatever the
    /// lane; it also keeps LookAtPlayer_Instant from turning at close range.
    /// </summary>
    [HideInInspector]
    public float allLanesAttackDistanceCurrent = 5f;
    public float attackPrepareDistance = 5f;
    /// <summary>
    /// Half-width of the z window that fires Attack Prepare. 0 means already fired, and values of
    /// 1000 or more are a countdown that UpdateAttackPrepare uses after an appear-after-prepare
    /// reveal.
    /// </summary>
    public float attackPrepareDistanceCurrent = 5f;
    public AudioClip[] soundSpawn;
    public AudioClip[] soundHit;
    public AudioClip[] soundDeath;
    public AudioClip[] soundWin;
    public AudioClip[] soundAttack;
    public AudioClip[] soundSwitchLanes;
    public AudioClip[] soundSteps;
    public AudioClip[] soundJump;
    public AudioClip[] soundSlide;
    public bool rigidBodyOn = true;
    public Vector3 debugSpawnedPosition = Vector3.zero;
    /// <summary>
    /// Local position pinned every frame while tutorialStatic or positionStatic is set; Awake fills
    /// it only for bosses or parented enemies.
    /// </summary>
    public Vector3 originalLocalPosition = Vector3.zero;

    public bool dontDestroyParent;
    public bool dontDestroyWithCounter;
    public bool enemyIsBoss;
    public bool extraDeathLimitTime;
    public bool startOnlyWhenLocked;
    public bool tutorialStatic;
    public bool positionStatic;
    public bool cantBeKilledCameraChange;
    public bool cantBeKilledCameraChangeTutorial;
    public bool forceCameraBack;
    public bool randomIntro;
    public bool shurikenVulnerable = true;

    public bool bossParentToPlayer;

    public GameObject destroyOnDeath;
    public Transform shadowObject;
    public GameObject[] disableWhenKilled;

    public bool isFlyingEnemy;

    public ScarfSystem scarf;

    /// <summary>
    /// Per-life copies of patternAfterPrepare and appearAfterPrepare; UpdateAttackPrepare clears
    /// them once the reveal or pattern has started.
    /// </summary>
    public bool patternAfterPrepareCurrent;
    public bool appearAfterPrepareCurrent;
    bool canBeKilledCurrent = true;

    public bool canKill;

    public bool isDying;

    public bool patternPause;
    /// <summary>
    /// Set once the renderer has been seen. Only after that does being off screen start the despawn
    /// timer in Update.
    /// </summary>
    bool haveAppearedOnScreen;

    bool isLocked;

    bool enemyShouted;

    GameObject lockedObject;

    /// <summary>
    /// Hero-local point recorded the first frame the pass-through check runs; zero means not yet
    /// recorded.
    /// </summary>
    Vector3 lastGetTransformPoint = Vector3.zero;

    /// <summary>
    /// Look-at mode: 0 is off, -1 turns every frame without limit, and a positive value is a count
    /// of remaining look-ahead turns, decremented by each call to LookAtPlayer_Instant.
    /// </summary>
    int alwaysLook;

    /// <summary>
    /// True while Enemy_HitStun is pushing the enemy back; KillMe ignores new hits meanwhile unless
    /// a bomb screen is active.
    /// </summary>
    public bool hitStun;

    bool spawnAtBack;

    /// <summary>
    /// Positive values are seconds spent off screen after first appearing; negative values are time
    /// on screen, used to delay the spawn shout.
    /// </summary>
    float timeNotVisible;

    /// <summary>
    /// Set once the enemy has crossed the hero's z = 0 plane; after that the pass-by damage check
    /// no longer runs and the enemy is queued for cleanup.
    /// </summary>
    bool passThroughGrid;

    /// <summary>
    /// Smoothed value fed to the animator Speed float by SetMecanimLocomotion and eased to 0 during
    /// the win pose.
    /// </summary>
    float mecanimSpeed = 100;
    float mecanimDirection;

    /// <summary>
    /// Hits left this life. Reset from life in Awake and RestartVariables, and lowered only by
    /// stunning hits in KillMe.
    /// </summary>
    int currentLife = 1;

    /// <summary>
    /// Set by KillMeForce when the object is deactivated, so the first Update after it is active
    /// again resets all per-life state.
    /// </summary>
    bool restartVariables;

    /// <summary>
    /// Marks that a lowerChanceOfVoice enemy has already won its one-in-three roll; after that its
    /// clips always play.
    /// </summary>
    bool talked;

    public bool shurikenLocked;
    /// <summary>
    /// Set when the unlimited-shuriken skill throws at this enemy; it lets KillMe skip the
    /// unprepared-tag and vulnerability checks.
    /// </summary>
    bool autoShurikened;

    public bool enemyWinPose;
    /// <summary>
    /// Not reset in RestartVariables, so once AnimateSlashPlayer clears it, it stays false for
    /// later lives of this enemy.
    /// </summary>
    bool firstAnimateSlash = true;
    AlertBalloon alert;

    bool spotAudioListenerAssigned;

    /// <summary>
    /// Copies the inspector settings into their per-life working values. The prepare distance
    /// shrinks or grows with hero speed: with attackPrepareDistance 5 and run speed 28 it becomes 5
    /// - (30 - 28) = 3, and at speed 32 it becomes 7.
    /// </summary>
    public void RestartCurrent()
    {
        canBeKilledCurrent = canBeKilled;
        allLanesAttackDistanceCurrent = allLanesAttackDistance;
        if (RunnerHero.current)
            attackPrepareDistanceCurrent = attackPrepareDistance - (30f - RunnerHero.current.GetRunSpeed());
        else
            attackPrepareDistanceCurrent = attackPrepareDistance;

        patternAfterPrepareCurrent = patternAfterPrepare;
        appearAfterPrepareCurrent = appearAfterPrepare;
        attackableCurrent = attackable;
    }

    /// <summary>
    /// Runs from Update on the first frame after a deactivated enemy is active again, so every
    /// per-life field, the collider, physics, pattern and animator go back to their spawn state. It
    /// needs RunnerHero.current and enemyAnimator to exist.
    /// </summary>
    public void RestartVariables()
    {
        if(enemyAnimator != null)
        {
            EnemyPatternModel patternModel = enemyAnimator.GetComponent<EnemyPatternModel>();
            if (patternModel != null)
            {
                patternModel.IKenabledCurrent = patternModel.IKenabled;
            }
        }

        alreadyVoicedJump = false;
        alreadyVoicedSlide = false;

        ResetBlink("_Blink");
        ResetBlink("_Invincibility");
        ResetBlink("_DamageBlink");

        spotAudioListenerAssigned = false;

        if (attackableTransform != null)
            attackableTransform.SetActive(false);

        autoShurikened = false;
        animatedRunning = true;
        debugSpawnedPosition = transform.position;
        if (scarf != null)
            scarf.Restart();
        EnterPitfall(false);
        patternObject.ResetVariables();
        stopRunning = false;
        autoAlertLaneCurrent = autoAlertLane;
        enemyWinPose = false;
        foreach (GameObject go in disableWhenKilled)
        {
            if (go != null)
                go.SetActive(true);
        }
        shurikenLocked = false;
        timesStoppedRunning = 0;
        // Clears the hero's camera-change counter, because Update removes any enemy while it is
        // above zero.
        RunnerHero.current.cameraJustChanged = 0;
        RestartCurrent();
        canAttack = true;
        talked = false;
        currentLife = life;
        if (GetComponent<Collider>())
            GetComponent<Collider>().enabled = true;
        if (GetComponent<Rigidbody>() != null)
            GetComponent<Rigidbody>().isKinematic = false;
        if (GetComponent<Rigidbody>() != null)
            GetComponent<Rigidbody>().useGravity = true;
        restartVariables = false;
        canKill = true;
        isDying = false;
        rigidBodyOn = true;
        patternPause = false;
        haveAppearedOnScreen = false;
        isLocked = false;
        enemyShouted = false;
        alwaysLook = 0;
        hitStun = false;
        spawnAtBack = false;
        timeNotVisible = 0f;
        lastGetTransformPoint = Vector3.zero;
        passThroughGrid = false;
        mecanimSpeed = 100f;
        mecanimDirection = 0f;

        if (patternObject)
            patternObject.enabled = true;
        
        enemyAnimator.StopPlayback();
        // Forces Intro on layers 0 through canManualMecanimRestart inclusive (a value of 1 resets
        // layers 0 and 1) before the Restart trigger, so each layer starts from its intro.
        if (canManualMecanimRestart >= 0)
        {
            for (int i = 0; i <= canManualMecanimRestart; i++)
            {
                enemyAnimator.Play(m_Intro, i);
            }
            enemyAnimator.SetTrigger(m_Restart);
        }
        else
        {
            enemyAnimator.SetTrigger(m_Restart);
        }

        enemyAnimator.SetBool(m_Death, false);

        // StartExtra repeats the per-spawn setup from Start, such as parenting, the hidden reveal,
        // the alert balloon and the timed despawn.
        StartExtra();
        // Spawn blink length: 1 in backward scenes, otherwise 0.5 with the SpeedUp skill and 1.5
        // without it.
        if (RunnerHero.current.isSkillUsable(BuffSkills.SpeedUp))
            Blink(RunnerHero.current.BackwardScene() ? 1f : 0.5f);
        else
            Blink(RunnerHero.current.BackwardScene() ? 1f : 1.5f);
    }

    public bool IsLocked()
    {
        return isLocked;
    }

    /// <summary>
    /// Returns Vector3.zero when there is no lock marker object, so callers can't tell that case
    /// from a marker at the world origin.
    /// </summary>
    public Vector3 GetLockPosition()
    {
        if (lockedObject != null)
            return lockedObject.transform.position;
        else
            return Vector3.zero;
    }

    /// <summary>
    /// Turns the attackable marker on or off. Turning it off also drops any lock; turning it on
    /// clears the shuriken-blocked state and hides the hero's can't-attack balloon.
    /// </summary>
    public void SetAttackable(bool newAttackable)
    {
        // attackableTransform must be assigned here, unlike most other uses that check it for
        // null.
        attackableCurrent = newAttackable;
        attackableTransform.SetActive(attackableCurrent);
        if (!attackableCurrent)
        {
            UnlockEnemy();
        }
        else
        {
            shurikenLocked = false;
            RunnerHero.current.cantAttackBalloon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when the enemy is not locked, so repeated calls from the kill paths are
    /// harmless.
    /// </summary>
    public void UnlockEnemy()
    {
        if (!IsLocked())
            return;

        isLocked = false;
        lockedEnemies.Remove(this);
        if (lockedObject != null)
            lockedObject.SetActive(false);
    }

    /// <summary>
    /// An active attackable marker makes the enemy attackable even when attackableCurrent is false;
    /// the flag only decides when the marker is absent or inactive.
    /// </summary>
    public bool isAttackable()
    {
        if (attackableTransform != null && attackableTransform.gameObject.activeInHierarchy)
            return true;

        if (!attackableCurrent)
            return false;
        
        return true;
    }

    /// <summary>
    /// Locks only when the enemy is in the hero's lane and attackable. It returns true only if the
    /// enemy was already locked; a new lock returns false after updating the shared lists and
    /// flags.
    /// </summary>
    public bool LockEnemy()
    {
        if (!RunnerHero.current.IsSameLane(transform.position))
            return false;

        if (!attackableCurrent)
            return false;

        if (IsLocked())
            return true;

        // Enemies that wait for a lock are released here: unpaused, detached from their parent and
        // turned to face back along their local z.
        if (startOnlyWhenLocked)
        {
            tutorialStatic = false;
            patternPause = false;
            transform.localRotation = Quaternion.Euler(0, 180, 0);
            transform.parent = null;
        }
        lockedEnemies.Add(this);
        justLocked = true;
        autoAttackTill = Time.time + 0.5f;
        isLocked = true;
        if (lockedObject != null)
            lockedObject.SetActive(true);
        return false;
    }

    public void PlayParticle()
    {
        if (particleObject != null)
        {
            particleObject.Stop();
            particleObject.gameObject.SetActive(true);
            particleObject.Play();
        }
    }

    public void RigidBodyOff()
    {
    }

    public void GravityOff()
    {
    }

    public void RandomRotate()
    {
        RandomRotate_Degree(40f);
    }

    /// <summary>
    /// Adds a random yaw offset spread evenly around zero; for degree 40 the offset lies between
    /// -20 and +20. It also bumps the global Unity random seed, which changes every later Random
    /// call in the game.
    /// </summary>
    public void RandomRotate_Degree(float degree)
    {
        UnityEngine.Random.seed += 3;
        float rotation = UnityEngine.Random.Range(0f, degree);
        rotation -= degree / 2f;
        transform.localRotation = Quaternion.Euler(0f, transform.localRotation.eulerAngles.y + rotation, 0f);
    }

    public void LookAtPlayer()
    {
        
    }

    public void LookAtPlayer_AlwaysDirect()
    {
        alwaysLook = -1;
    }

    public void LookAtPlayer_Always()
    {
        alwaysLook = 50;
    }

    public void LookAtPlayer_AlwaysOff()
    {
        alwaysLook = 0;
    }

    /// <summary>
    /// Turns the enemy toward a point ahead of the hero model, scaled by hero speed: 20 units per
    /// speed unit while counting down, otherwise 5. Only yaw is kept, so the enemy stays upright.
    /// </summary>
    public void LookAtPlayer_Instant()
    {
        Vector3 playerPoint = RunnerHero.current.GetTransformPoint(transform.position);
        // Inside the all-lanes attack window the enemy keeps its current heading.
        if (playerPoint.z < allLanesAttackDistanceCurrent && playerPoint.z > -allLanesAttackDistanceCurrent)
            return;

        if (!gameObject)
            return;
        Vector3 playerTransform = RunnerHero.current.playerModel.transform.position;
        if (alwaysLook > 0)
            playerTransform += RunnerHero.current.transform.rotation * Vector3.forward * 20f * RunnerHero.current.GetSpeedValue();
        else
            playerTransform += RunnerHero.current.transform.rotation * Vector3.forward * 5f * RunnerHero.current.GetSpeedValue();
        
        transform.LookAt(playerTransform);
        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
        if (alwaysLook > 0)
            alwaysLook--;

        // A dying enemy still turns but no longer raises the hero's lane alert.
        if (isDying)
            return;

        RunnerHero.current.AlertOnCurrentLane(0f);
    }

    void AlertLane()
    {
        if (isDying)
            return;
        
        // Warns the hero about the lane this enemy is standing in, measured from its world
        // position.
        RunnerHero.current.AlertOnLane(RunnerHero.current.GetLaneBoolInPosition(transform.position));
    }

    /// <summary>
    /// Runs before Start. It fills the working values, caches the animator hashes, which are static
    /// and shared, and sets the base life.
    /// </summary>
    public void Awake()
    {
        RestartCurrent();
        // Only bosses and parented enemies keep their local position for the static pin; a
        // free-standing enemy pins to the origin of its space.
        if(enemyIsBoss)
            originalLocalPosition = transform.localPosition;
        else if (transform.parent != null)
            originalLocalPosition = transform.localPosition;
        else
            originalLocalPosition = Vector3.zero;

        InitMecanimAll();
        currentLife = life;
        if (canRandomSpawn)
        {
            ActivateState(0);
        }
        // The legacy Animation must not start by itself; UpdateAttackPrepare plays it once the
        // prepare window fires.
        if(patternAfterPrepareCurrent)
        {
            GetComponent<Animation>().playAutomatically = false;
        }
    }

    /// <summary>
    /// Faces the enemy and its model opposite the hero's heading, used before a legacy death clip
    /// so the enemy falls toward the player.
    /// </summary>
    void GetSpawnRotation()
    {
        transform.rotation = RunnerHero.current.transform.rotation;
        transform.Rotate(0, 180, 0);
        playerModel.transform.rotation = transform.rotation;
    }

    public void QuakeCameraWeak()
    {
        RunnerHero.current.QuakeWeak();
    }

    public void QuakeCamera()
    {
        RunnerHero.current.Quake();
        RunnerHero.Vibrate();
    }

    void ResetBlink(string materialName)
    {
        SetBlink(materialName, 0f);
    }

    /// <summary>
    /// Writes the same shader float to every material of the enemy renderer, preferring
    /// playerModelRenderer over playerModel. Reading rend.materials gives per-renderer material
    /// instances, so other enemies are unaffected. Negative alpha is clamped to 0.
    /// </summary>
    void SetBlink(string materialName, float alpha)
    {
        Renderer rend = null;
        if (playerModelRenderer != null)
            rend = playerModelRenderer.GetComponent<Renderer>();
        else if (playerModel.GetComponent<Renderer>() != null)
            rend = playerModel.GetComponent<Renderer>();

        if (rend == null)
            return;
        for (int i = 0; i < rend.materials.Length; i++)
        {
            Material material = rend.materials[i];
            if (alpha < 0)
                alpha = 0;
            if (material)
                material.SetFloat(materialName, alpha);
        }
    }

    /// <summary>
    /// Skipped during bullet time, so no spawn blink is shown then.
    /// </summary>
    void Blink(float length)
    {
        if (RunnerHero.current.IsBulletTime())
        {
            return;
        }
        ResetBlink("_Blink");
        StartCoroutine(BlinkCoroutine("_Blink", length, 1));
    }

    void BlinkDamage()
    {
        ResetBlink("_Blink");
        StartCoroutine(BlinkDamageCoroutine());
    }

    /// <summary>
    /// Fades the _Invincibility value from length at three times real speed, so length 1 fades out
    /// in about a third of a second.
    /// </summary>
    void InvincibilityBlink(float length)
    {
        ResetBlink("_Invincibility");
        StartCoroutine(BlinkCoroutine("_Invincibility", length, 3));
    }

    /// <summary>
    /// Holds _DamageBlink at 3 for two frames, then switches it off.
    /// </summary>
    IEnumerator BlinkDamageCoroutine()
    {
        string materialName = "_DamageBlink";
        int frames = 2;
        do
        {
            SetBlink(materialName, 3f);
            yield return null;
            frames--;
        } while (frames > 0);
        SetBlink(materialName, 0f);
    }

    /// <summary>
    /// Uses the remaining duration as the blink value, so it fades linearly to 0. With duration 1.5
    /// and speed 1 it lasts about 1.5 s. The final SetBlink makes sure it ends at exactly 0 even
    /// when the loop breaks on a negative value.
    /// </summary>
    IEnumerator BlinkCoroutine(string materialName, float duration, float speed)
    {
        while (duration > 0f)
        {
            duration -= Time.deltaTime * speed;
            if (duration < 0f)
                break;
            SetBlink(materialName, duration);
            yield return null;
        }
        SetBlink(materialName, 0f);
    }

    /// <summary>
    /// Armor only triggers a push-back stun of strength 30 here; nothing else about the armor
    /// changes.
    /// </summary>
    public void DestroyArmor()
    {
        if(breakableArmor != null)
        {
            StartCoroutine(Enemy_HitStun(30));
        }
    }

    public void KillMe()
    {
        KillMe(false);
    }

    /// <summary>
    /// Returns true while firstAnimateSlash holds. On the first call for an enemy that can't be
    /// slashed it still returns true but clears the flag, so every later call returns false.
    /// </summary>
    public bool AnimateSlashPlayer()
    {
        if (!firstAnimateSlash)
            return false;

        if (!isSlashable())
        {
            firstAnimateSlash = false;
        }
        return true;
    }

    /// <summary>
    /// Needs the per-life kill permission, and when attackableState is not Normal the hero must be
    /// in exactly that platform state.
    /// </summary>
    public bool isSlashable()
    {
        if (!canBeKilledCurrent)
            return false;

        if (attackableState != PlatformState.Normal)
        {
            if (RunnerHero.current.platformState != attackableState)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Rejects an attack: it marks the enemy as shuriken-blocked, shows the hero's can't-attack
    /// balloon at the best anchor available (the attackable marker's parent, then lockTransform,
    /// then the enemy itself) and plays a short invincibility blink.
    /// </summary>
    void InvulnerablityBlink()
    {
        shurikenLocked = true;
        if (attackableTransform != null)
            RunnerHero.current.CantAttackBalloon(attackableTransform.transform.parent, attackableTransform.transform.position);
        else if (lockTransform != null)
        {
            RunnerHero.current.CantAttackBalloon(lockTransform, lockTransform.position);
        }
        else RunnerHero.current.CantAttackBalloon(transform, transform.position);
        InvincibilityBlink(1f);
    }

    /// <summary>
    /// Boss path: waits about one second in total for the death beat and then removes the boss.
    /// isDying is already set, so KillImmediate accepts it during a boss battle.
    /// </summary>
    IEnumerator DelayedKillMeForce()
    {
        yield return new WaitForSeconds(.8f);
        yield return new WaitForSeconds(.2f);
        KillImmediate();
    }

    /// <summary>
    /// Applies one hit. Outside a bomb screen it can be refused for stun, a dying hero, shuriken
    /// immunity, no attackability or a failed slash check; each refusal except stun and a dying
    /// hero shows the can't-attack blink. A hit that leaves lives only stuns. The last hit scores,
    /// drops loot, sets isDying, unregisters the enemy and starts a death animation, or removes it
    /// at once if there is none.
    /// </summary>
    public void KillMe(bool shuriken)
    {
        if (isDying) return;

        // Hidden enemies that have not been revealed can't be hit, not even by the bomb screen,
        // unless the auto-shuriken throw has targeted them.
        if (!autoShurikened && transform.tag == "Enemy Unprepared")
            return;
        if (!RunnerHero.current.IsBombScreen())
        {
            if (hitStun)
                return;
            if (RunnerHero.current.isDying)
            {
                return;
            }

            if (!autoShurikened)
            {
                if (!shurikenVulnerable && shuriken)
                {
                    InvulnerablityBlink();
                    return;
                }

                if (!isAttackable())
                {
                    InvulnerablityBlink();
                    return;
                }
            }
            if (!shuriken)
            {
                if (!isSlashable())
                {
                    InvulnerablityBlink();
                    return;
                }
            }
        }
        

        if (lockTransform != null)
            RunnerHero.current.GenerateKillParticle(lockTransform);
        else
            RunnerHero.current.GenerateKillParticle(transform);

        if (specialEnemy)
        {
            armorParticle.gameObject.SetActive(true);
            armorParticle.Play();
            if (GameSettings.GetSound())
                armorParticle.GetComponent<AudioSource>().Play();
        }

        BlinkDamage();
        // Set before the life check, and Enemy_HitStun clears it about 0.3 s later, so the hits
        // that follow in that time are ignored.
        hitStun = true;

        shurikenLocked = false;
        
        RunnerHero.Vibrate();

        // With more than one life the hit only stuns, pushes back and costs a life. The kill path
        // below runs only once one life is left. For example, life 3 takes two stun hits and dies
        // on the third.
        if(currentLife > 1)
        {
            PlaySound(soundHit);
            if(enemyIsBoss)
            {
                RunnerHero.current.HeavyAttackQuake();
            }
            else
                RunnerHero.current.Quake();

            if (shuriken)
                RunnerHero.current.RemoveMovementSpeed();
            else
                RunnerHero.current.ActivateHeavyAttackStun();
            StartCoroutine(Enemy_HitStun(50));
            if (breakableArmor != null)
                DestroyArmor();
            
            currentLife--;
            if(enemyIsBoss)
            {
                GetComponent<RunnerEnemyBoss>().Damage();
            }
            ActivateState(m_Damage, true); m_Damage_bool = true;
            // A boss that rides with the player is detached by the hit that leaves it one life, and
            // that hit kills it where it stands.
            if (currentLife <= 1 && bossParentToPlayer)
            {
                transform.parent.parent = null;
            }
            else
            {
                PlaySound(soundHit);
                return;
            }
        }

        // A killed enemy must not stay protected from removal by a camera change; KillImmediate
        // would otherwise refuse.
        cantBeKilledCameraChange = false;
        
        if (GetComponent<Rigidbody>() != null)
            GetComponent<Rigidbody>().isKinematic = true;
        
        // Shuriken kills are worth less: a slash gives 90 points, and a shuriken gives (int)(90 /
        // 1.5) = 60.
        RunnerHero.current.AddScore((int)(90f / ((shuriken == true) ? 1.5f : 1f)), transform.position);

        if (enemyAnimator != null)
        {
            EnemyPatternModel patternModel = enemyAnimator.GetComponent<EnemyPatternModel>();
            if (patternModel != null)
            {
                patternModel.IKenabledCurrent = false;
            }
        }
        
        PlaySoundDeath(soundDeath);
        
        if (shadowObject != null && shadowObject.gameObject.activeSelf)
        {
            shadowObject.gameObject.SetActive(false);
        }

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Enemy_HitStun(30));
        }

        if (specialEnemy)
        {
            if (shuriken)
                RunnerHero.current.RemoveMovementSpeed();
            else
                RunnerHero.current.ActivateHeavyAttackStun();
        }

        if (enemyIsBoss)
            RunnerHero.current.BossKilled(0);
        else
            RunnerHero.current.EnemyKilled(0, shuriken, playerDeath);

        if (shadowObject != null)
            RunnerHero.current.AddCombo(transform, shadowObject.position, shuriken);
        else
            RunnerHero.current.AddCombo(transform, transform.position, shuriken);
        
        // Loot count: 40 for a boss, 10 for any enemy whose base life is above one, otherwise 4.
        if (enemyIsBoss)
            DropLoot(40);
        else if (life > 1)
            DropLoot(10);
        else
            DropLoot(4);

        isDying = true;
        if (destroyOnDeath != null)
            destroyOnDeath.SetActive(false);

        RemoveCollider();
        if(GetComponent<Animation>())
            GetComponent<Animation>().Stop();

        UnlockEnemy();

        // The enemy leaves the live roster now, while it is still visible playing its death
        // animation.
        RemoveRemainingEnemiesToKill(this);
        
        canAttack = false;

        if (enemyIsBoss)
        {
            enemyBoss.Restart();
            RunnerHero.current.tileCanvas.EndCurrentTile();
            StartCoroutine(DelayedKillMeForce());
        }

        // Without death animations or a model the enemy is removed at once; KillImmediate can
        // still refuse, for example while a camera-change guard is set.
        if (deathAnimations <= 0 || playerModel == null)
        {
            KillImmediate();
            return;
        }

        if (enemyAnimator != null)
        {
            // Randomizer picks the death variant: 100 to 107 for shuriken deaths and 0 to 17 for
            // slashes, since the integer Random.Range excludes its upper bound.
            if (shuriken)
            {
                int shurikenValue = UnityEngine.Random.Range(100, 108);
                ActivateState(m_Randomizer, shurikenValue, true);
            }
            else
                ActivateState(m_Randomizer, UnityEngine.Random.Range(0, 18), true);
            ActivateState(m_Death); m_Death_bool = true;
        }
        else
        {
            // Legacy clips are numbered from 1, so with deathAnimations 3 the clip is
            // default_enemy_death1, 2 or 3, started 0.15 s in.
            int whichAnim = UnityEngine.Random.Range(0, deathAnimations);
            whichAnim += 1;
            try
            {
                if (deathAnimations > 0 && playerModel.GetComponent<Animation>()["default_enemy_death" + whichAnim])
                {
                    GetSpawnRotation();
                    playerModel.GetComponent<Animation>().Play("default_enemy_death" + whichAnim);
                    playerModel.GetComponent<Animation>()["default_enemy_death" + whichAnim].time = 0.15f;
                }
            }
            catch (MissingComponentException)
            {
            }
        }

        RunnerHero.current.UnAssignSpotAudioListener(transform);

        if (patternObject)
            patternObject.enabled = false;

        foreach (GameObject go in disableWhenKilled)
        {
            if (go != null)
                go.SetActive(false);
        }
    }
    
    /// <summary>
    /// Spawns up to amount collectables from the tile's spawn pool around the enemy, stopping early
    /// when the pool returns null. Each is set 5 units out at a yaw of i * 30 degrees, so 12 items
    /// make a full circle and larger counts stack on the same 12 spots. AutoMagnetize is on only
    /// while these are activated. Tutorials drop nothing.
    /// </summary>
    void DropLoot(int amount)
    {
        if (RunnerHero.current.HasTutorial())
            return;

        CollectableObject.AutoMagnetize = true;
        for (int i = 0; i < amount; i++)
        {
            GameObject collectable = RunnerHero.current.tileCanvas.GetCollectableSpawn(true).GetSpawn();
            if (collectable == null)
                break;

            collectable.transform.position = transform.position + Quaternion.Euler(UnityEngine.Random.Range(0, 0), UnityEngine.Random.Range(0, 0) + (i * 30), UnityEngine.Random.Range(0, 0)) * Vector3.forward * UnityEngine.Random.Range(5, 5);
            collectable.SetActive(true);
        }
        CollectableObject.AutoMagnetize = false;
    }

    /// <summary>
    /// Pushes the enemy along the hero's forward direction for 0.3 s at strength units per second;
    /// strength 50 moves it about 15 units. hitStun stays true for that time.
    /// </summary>
    IEnumerator Enemy_HitStun(float strength)
    {
        hitStun = true;

        float timeToEnd = Time.time + .3f;
        while (Time.time < timeToEnd)
        {
            transform.position += RunnerHero.current.transform.forward * Time.deltaTime * strength;
            yield return null;
        }
        hitStun = false;
    }

    public void ForceRandomSpawnOff()
    {
    }

    public void ForceTeleport()
    {
        patternObject.ForceTeleport();
    }

    /// <summary>
    /// Deactivates the enemy and returns true, or returns false without change while an end-screen
    /// window is open (except for bosses), while a camera-change guard is set, or for a living boss
    /// during a boss battle unless RunnerEnemyBoss.InstantKill is set. KillAllEnemies uses the
    /// result to decide whether to drop the roster entry.
    /// </summary>
    public bool KillImmediate()
    {
        if (RunnerHero.current.endScreenWindowActive && !enemyIsBoss)
            return false;

        if (cantBeKilledCameraChange || cantBeKilledCameraChangeTutorial)
            return false;

        if (RunnerHero.current.IsBossBattle() && enemyIsBoss)
        {
            if (!RunnerEnemyBoss.InstantKill)
            {
                if (!isDying)
                    return false;
            }
            else
            {
                RunnerHero.current.tileCanvas.EndCurrentTile();
            }
        }

        RemoveCollider();
        RemoveRemainingEnemiesToKill(this);

        if (GetComponent<AudioSource>() != null)
            GetComponent<AudioSource>().Stop();
        KillMeForce();
        UnlockEnemy();
        // The alert balloon is detached before the enemy deactivates, so it does not go down with
        // the enemy's hierarchy.
        if (alert != null)
        {
            alert.SlowDownEnded();
            alert.gameObject.SetActive(false);
            alert.transform.parent = null;
            alert = null;
        }

        if (enemyIsBoss)
            RunnerHero.current.FogReset();

        return true;
    }

    /// <summary>
    /// Plays the slash at once, through the animator if there is one, otherwise through the model's
    /// legacy clip started 0.15 s in.
    /// </summary>
    public void InstantSlash()
    {
        if (enemyAnimator == null)
        {
            try
            {
                if (playerModel != null && playerModel.GetComponent<Animation>()["slash"])
                {
                    playerModel.GetComponent<Animation>().Play("slash");
                    playerModel.GetComponent<Animation>()["slash"].time = 0.15f;
                }
            }
            catch (MissingComponentException)
            {
            }
        }
        else
        {
            ActivateState(m_Slash); m_Slash_bool = true;
        }
    }

    public void ActivateClash()
    {
        KillMe(false);
    }

    public void RemoveCollider()
    {
        if(GetComponent<Collider>())
            GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Uses playerModelRenderer first, then playerModel; with no renderer on either it counts as
    /// visible.
    /// </summary>
    bool IsVisible()
    {
        if (playerModelRenderer != null)
        {
            if (playerModelRenderer.GetComponent<Renderer>() != null)
                return playerModelRenderer.GetComponent<Renderer>().isVisible;
        }

        if (playerModel != null)
        {
            if (playerModel.GetComponent<Renderer>() != null)
                return playerModel.GetComponent<Renderer>().isVisible;
        }

        return true;
    }

    /// <summary>
    /// Tries to kill the hero and returns true only when it does. It refuses while off screen or
    /// without contact on Normal enemies. In tutorials, or when the hero has SpeedUp, is invincible
    /// or has an active slash hitbox, the enemy dies instead. A hero in the evade state, or a
    /// locked enemy met in the attack state, turns the enemy harmless.
    /// </summary>
    public bool KillPlayer()
    {
        if (!IsVisible())
            return false;

        if (attackableState == PlatformState.Normal && !RunnerHero.current.TouchPlayer(transform))
            return false;

        if (RunnerHero.current.currentTutorial != null)
        {
            if (RunnerHero.current.isSkillUsable(BuffSkills.SpeedUp))
            {
                RunnerHero.current.AnimateSlash(transform, true);
                KillMe();
                return false;
            }
            else
                KillImmediate();
            return false;
        }
        else if (RunnerHero.current.isSkillUsable(BuffSkills.SpeedUp) || RunnerHero.current.isInvincible() || (RunnerHero.current.slashHitBox.gameObject.activeInHierarchy && attackableState == PlatformState.Normal))
        {
            RunnerHero.current.AnimateSlash(transform, true);
            RunnerHero.current.playerModel.costume.DamageBlink();
            KillMe();
            return false;
        }

        // The enemy stops attacking and its collider goes off unless it is locked, so the hero
        // passes through untouched.
        if (evadeableState != PlatformState.Normal)
        {
            if (RunnerHero.current.platformState == evadeableState)
            {
                canAttack = false;
                isDying = false;
                if (!isLocked)
                    GetComponent<Collider>().enabled = false;
                return false;
            }
            else if (RunnerHero.current.platformState == attackableState && isLocked)
            {
                canAttack = false;
                isDying = false;
                if (!isLocked)
                    GetComponent<Collider>().enabled = false;
                return false;
            }
        }

        UnlockEnemy();

        // The hero is killed first, then the enemy takes its win pose, and its kill permission is
        // restored.
        RunnerHero.current.KillMe(playerDeath, transform);
        EnemyWin();
        canBeKilledCurrent = true;
        return true;
    }

    /// <summary>
    /// Does nothing if the object is already inactive. Otherwise it deactivates the parent
    /// (unparented and reset to local zero) unless dontDestroyParent is set, or the enemy itself,
    /// and sets restartVariables so the next activation resets per-life state.
    /// </summary>
    public void KillMeForce()
    {
        if (!gameObject.activeSelf)
            return;

        RunnerEnemySpawner.AllowEnd(true);
        restartVariables = true;
        autoShurikened = false;

        if (!dontDestroyParent && transform.parent != null && transform.parent != RunnerHero.current)
        {
            transform.parent.parent = null;
            transform.parent.localPosition = Vector3.zero;
            transform.parent.gameObject.SetActive(false);
        }
        else
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Freezes the enemy into a victory pose: it hides the kill-time objects and the shadow, picks
    /// Randomizer 0 to 8 for the pose, disables IK, and sets enemyWinPose so Update only eases
    /// Speed and Direction toward 0.
    /// </summary>
    public void EnemyWin()
    {
        foreach (GameObject go in disableWhenKilled)
        {
            if (go != null)
                go.SetActive(false);
        }
        if(GetComponent<Rigidbody>() != null)
            GetComponent<Rigidbody>().isKinematic = true;
        ActivateState(m_Randomizer, UnityEngine.Random.Range(0, 9), true);
        
        if (shadowObject != null && shadowObject.gameObject.activeSelf)
        {
            shadowObject.gameObject.SetActive(false);
        }

        if(!winVoiced)
        {
            PlaySound(soundWin);
            winVoiced = true;
        }

        ActivateState(m_EnemyWin);

        if (enemyAnimator != null)
        {
            EnemyPatternModel patternModel = enemyAnimator.GetComponent<EnemyPatternModel>();
            if (patternModel != null)
            {
                patternModel.IKenabledCurrent = false;
            }
        }

        enemyWinPose = true;
    }

    /// <summary>
    /// Attacks every frame it is called while canAttack holds. If the hero dies, clashable enemies
    /// start a clash and others trigger the hero's hit stun.
    /// </summary>
    public void SlashDeath()
    {
        if (!canAttack)
            return;
        ActivateState(m_Slash); m_Slash_bool = true;
        if (!KillPlayer())
            return;

        if(clashable)
        {
            RunnerHero.current.StartClashable(this);
        }
        else
            RunnerHero.current.ActivateHitStun();
    }

    /// <summary>
    /// Every enemy must fit in the capped live roster; one that doesn't fit deactivates itself
    /// right after setup.
    /// </summary>
    void Start()
    {
        StartExtra();

        if (!AddRemainingEnemiesToKill(this))
        {
            KillMeForce();
            return;
        }
    }

    /// <summary>
    /// Spawn-time setup, also repeated by RestartVariables when the object is used again.
    /// </summary>
    void StartExtra()
    {
        // Moves the enemy's parent under the hero at zero offset with the hero's yaw, so a boss
        // rides along with the player.
        if(bossParentToPlayer)
        {
            transform.parent.parent = RunnerHero.current.transform;
            transform.parent.localPosition = Vector3.zero;
            transform.parent.rotation = Quaternion.Euler(0f, RunnerHero.current.transform.rotation.eulerAngles.y, 0f);
            transform.parent.gameObject.SetActive(true);
        }

        // Hides the model and shadow and retags the enemy so it can't be hit until
        // UpdateAttackPrepare reveals it.
        if(appearAfterPrepareCurrent)
        {
            transform.tag = "Enemy Unprepared";
            enemyAnimator.gameObject.SetActive(false);
            shadowObject.gameObject.SetActive(false);
        }

        if (forceCameraBack)
            RunnerHero.current.ChangeCamera(CameraState.Backward);

        if (startOnlyWhenLocked)
        {
            patternPause = true;
        }
        else
            patternPause = false;

        if (RunnerHero.current.BackwardScene())
        {
            spawnAtBack = true;
        }
        else
        {
            spawnAtBack = false;
        }

        // Bosses shout on spawn; other enemies wait until Update sees them on screen.
        if (enemyIsBoss)
        {
            enemyShouted = true;
            PlaySound(soundSpawn);
        }
        else
        {
            enemyShouted = false;
        }
        
        // Ordinary enemies get a timed despawn through StartDeath; bosses and enemies flagged with
        // extraDeathLimitTime or dontDestroyWithCounter don't.
        if (!enemyIsBoss && !extraDeathLimitTime && !dontDestroyWithCounter)
            StartCoroutine(StartDeath());

        // Any balloon left from a previous life is hidden before a new one is requested.
        if (alert != null)
            alert.gameObject.SetActive(false);
        alert = null;

        if (!enemyIsBoss)
        {
            alert = RunnerHero.current.AlertBalloon(transform.position, AlertState.Attack, null);
            if (alert != null)
            {
                alert.SetEnemy(this, enemyBoss);
                alert.transform.parent = transform;
            }
        }
    }

    /// <summary>
    /// Plays a random clip from the list through this enemy's AudioSource, if it has one. With
    /// lowerChanceOfVoice, each try before the first success plays only when Random.Range(0, 3)
    /// returns 0, a one-in-three chance; after one success it always plays.
    /// </summary>
    void PlaySound(AudioClip[] sound)
    {
        if (sound.Length == 0)
            return;

        if (GetComponent<AudioSource>() != null)
        {
            int audioIndex = UnityEngine.Random.Range(0, sound.Length);
            if (audioIndex >= sound.Length)
                return;
            if(lowerChanceOfVoice && !talked)
            {
                if (UnityEngine.Random.Range(0, 3) > 0)
                    return;
                else
                    talked = true;
            }
            PlaySoundForce(sound[audioIndex]);
        }
    }

    /// <summary>
    /// Same choice as PlaySound, but it stops this enemy's own audio and hands the clip to
    /// RunnerHero.PlaySound at the enemy's transform.
    /// </summary>
    void PlaySoundDeath(AudioClip[] sound)
    {
        if (sound.Length == 0)
            return;

        if (GetComponent<AudioSource>() != null)
        {
            int audioIndex = UnityEngine.Random.Range(0, sound.Length);
            if (audioIndex >= sound.Length)
                return;

            if (lowerChanceOfVoice && !talked)
            {
                if (UnityEngine.Random.Range(0, 3) > 0)
                    return;
                else
                    talked = true;
            }
            GetComponent<AudioSource>().Stop();
            RunnerHero.PlaySound(sound[audioIndex], transform);
        }
    }

    /// <summary>
    /// Plays only when sound is enabled in GameSettings, and needs an AudioSource on this object.
    /// </summary>
    public void PlaySoundForce(AudioClip sound)
    {
        if (GameSettings.GetSound())
            GetComponent<AudioSource>().PlayOneShot(sound);
    }

    /// <summary>
    /// Lifetime cap started by StartExtra; after the wait it tries KillImmediate, which may still
    /// refuse.
    /// </summary>
    IEnumerator StartDeath()
    {
        yield return new WaitForSeconds(extraDeathLimitTime ? 30 : 15);
        KillImmediate();
    }

    /// <summary>
    /// True once the enemy is more than 160 units from the hero. Enemies with extraDeathLimitTime
    /// are exempt until they first come within 200 units, after which the flag is cleared and the
    /// normal rule applies.
    /// </summary>
    public bool IsOutofBounds()
    {
        if (extraDeathLimitTime)
        {
            if (Vector3.Distance(transform.position, RunnerHero.current.transform.position) < 200f)
                extraDeathLimitTime = false;
            else
                return false;
        }
        if (Vector3.Distance(transform.position, RunnerHero.current.transform.position) > 160f)
            return true;
        return false;
    }

    /// <summary>
    /// Pushes the enemy back along its local back direction through the rigidbody while canAttack
    /// is off. force starts at 50 and drops by one per second, so the push slowly weakens.
    /// Afterwards it restores attacking, the legacy animation and the pattern's enabled state.
    /// </summary>
    IEnumerator ClashForce()
    {
        canAttack = false;
        var originalEnabled = patternObject.enabled;
        float distance = 0f;
        float force = 50;
        GetComponent<Animation>().Stop();
        while (force > 0f)
        {
            float addDis = Time.deltaTime * force;
            force -= Time.deltaTime;
            distance += addDis;
            Vector3 vectorAdd = transform.rotation * Vector3.back * addDis;
            GetComponent<Rigidbody>().MovePosition(transform.position + vectorAdd);
            yield return null;
        }
        canAttack = true;
        GetComponent<Animation>().Play();
        patternObject.enabled = originalEnabled;
    }

    bool CanDetectDamage()
    {
        Vector3 distance = RunnerHero.current.GetTransformPoint(transform.position);
        return CanDetectDamage(distance);
    }

    /// <summary>
    /// Decides whether a passing enemy can still hurt the hero. With the hero's SpeedUp skill it
    /// slashes the enemy instead and still returns true. Otherwise it needs a visible renderer
    /// (playerModelRenderer takes precedence) and a hero-local height between -5 and 1.
    /// </summary>
    bool CanDetectDamage(Vector3 distance)
    {
        if (isDying || RunnerHero.current.isDying)
            return false;

        if (RunnerHero.current.isSkillUsable(BuffSkills.SpeedUp))
        {
            RunnerHero.current.KillEnemyWithAutoSlash(transform);
            return true;
        }

        Renderer rend = null;

        if (playerModel != null)
        {
            if (playerModel.GetComponent<Renderer>() != null)
                rend = playerModel.GetComponent<Renderer>();
        }

        if (playerModelRenderer != null)
        {
            if (playerModelRenderer.GetComponent<Renderer>() != null)
                rend = playerModelRenderer.GetComponent<Renderer>();
        }
        

        if (rend != null)
        {
            if (!rend.isVisible)
                return false;
        }

        if (distance.y > 1f)
            return false;
        
        if(distance.y < -5f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs once, when the enemy crosses the hero's plane. It maps the hero-local x to a lane
    /// (above 1 is right, below -1 is left, otherwise middle) and kills the hero if that lane is
    /// deadly and the enemy is a boss or actually touches the hero. Backward scenes flip the vector
    /// so the sides match the camera.
    /// </summary>
    void DetectIfDamage(Vector3 distance)
    {
        if (RunnerHero.current.AutoKillPassingEnemies())
        {
            RunnerHero.current.KillEnemyWithAutoSlash(transform);
            return;
        }

        if (!CanDetectDamage(distance))
            return;

        autoAlertLaneCurrent = false;
        if (RunnerHero.current.BackwardScene())
            distance *= -1;

        if (distance.x > 1f)
        {
            if (RunnerHero.current.CheckKillOnLane(LanePosition.Right))
            {
                if(enemyIsBoss || RunnerHero.current.TouchPlayer(transform))
                    RunnerHero.current.KillMe(playerDeath);
            }
        }
        else if (distance.x < -1f)
        {
            if (RunnerHero.current.CheckKillOnLane(LanePosition.Left))
            {
                if (enemyIsBoss || RunnerHero.current.TouchPlayer(transform))
                    RunnerHero.current.KillMe(playerDeath);
            }
        }
        else
        {
            if (RunnerHero.current.CheckKillOnLane(LanePosition.Middle))
            {
                if (enemyIsBoss || RunnerHero.current.TouchPlayer(transform))
                    RunnerHero.current.KillMe(playerDeath);
            }
        }
    }

    /// <summary>
    /// Per-frame order: per-life reset or camera-change removal, boss and bomb-screen exits,
    /// spawner end flag, the pose and visibility branches, then pass-through damage and cleanup,
    /// attack windows, off-screen timing, death completion, animation fallback and bounds. The
    /// early returns mean later steps don't run on those frames.
    /// </summary>
    void Update()
    {
        if (restartVariables)
        {
            RestartVariables();
        }
        else if (RunnerHero.current.cameraJustChanged > 0)
        {
            KillImmediate();
            return;
        }

        if (enemyIsBoss && !isDying && !RunnerHero.current.IsBossBattle())
        {
            KillImmediate();
            return;
        }

        if (RunnerHero.current.IsBombScreen())
        {
            if (RunnerHero.current.endScreenWindowActive)
                KillMeForce();
            else
                KillMe();
            return;
        }

        if (isDying)
        {
            if(alert != null)
            {
                alert.transform.parent = null;
                alert.transform.position = Vector3.down * 1000;
                alert.gameObject.SetActive(false);
                alert = null;
            }

            // Each living enemy sets the spawner's end flag to false every frame and dying ones
            // set it to true, so the last enemy to run Update that frame decides it.
            RunnerEnemySpawner.AllowEnd(true);   
        }
        else
        {
            RunnerEnemySpawner.AllowEnd(false);
        }

        cantBeKilledCameraChangeTutorial = false;

        // During the reverse-camera turn nothing else runs; a boss hides its model until the boss
        // battle shows it again.
        if (RunnerHero.current.reverseCameraAfterTurn)
        {
            if(enemyIsBoss)
            {
                if (playerModel != null && playerModel.gameObject.activeSelf)
                    playerModel.gameObject.SetActive(false);
            }
            return;
        }
        if (RunnerHero.current.IsBossBattle())
        {
            if (playerModel != null && !playerModel.gameObject.activeSelf)
                playerModel.gameObject.SetActive(true);

            if (RunnerHero.current.isDying)
                EnemyWin();
        }

        if (autoAlertLaneCurrent)
            AlertLane();

        // A disabled collider means the enemy is dying or harmless, so gravity is turned off to
        // keep it from falling through the ground.
        if (!GetComponent<Collider>().enabled)
        {
            GetComponent<Rigidbody>().useGravity = false;
        }

        if (tutorialStatic || positionStatic)
        {
            transform.localPosition = new Vector3(originalLocalPosition.x, originalLocalPosition.y, originalLocalPosition.z);
        }
        if (enemyWinPose)
        {
            // Eases the locomotion floats toward zero, at about 19 and 10 per second, so the
            // victory pose settles smoothly.
            mecanimSpeed = Mathf.Lerp(mecanimSpeed, 0f, Time.deltaTime * 19f);
            mecanimDirection = Mathf.Lerp(mecanimDirection, 0f, Time.deltaTime * 10f);

            ActivateState(m_Speed, mecanimSpeed);
            ActivateState(m_Direction, mecanimDirection);
            return;
        }

        Vector3 distance = RunnerHero.current.GetTransformPoint(transform.position);
        
        // When the hero dies, enemies within 10 units ahead (forward scenes) or behind (backward
        // scenes) celebrate and release their locks.
        if (RunnerHero.current.isDying)
        {
            if (RunnerHero.current.BackwardScene() == false && distance.z < 10f
               || RunnerHero.current.BackwardScene() == true && distance.z > -10f)
                {
                EnemyWin();
                UnlockEnemy();
            }
        }

        // With the unlimited-shuriken skill at normal time scale, each visible enemy is thrown at
        // once per life when it comes within 60 units ahead, or 70 units in backward scenes.
        if (Time.timeScale >= 1f && RunnerHero.current.isSkillUsable(BuffSkills.UnlimitedShuriken))
        {
            if (!autoShurikened && IsVisible())
            {
                if (RunnerHero.current.BackwardScene() == false && distance.z < 60
               || RunnerHero.current.BackwardScene() == true && distance.z > -70)
                {
                    autoShurikened = true;
                    RunnerHero.current.UseShuriken(transform);
                }
            }
        }
        else if (hasPreAttack)
        {
            // The pre-attack range is 30 units ahead, or 25 in backward scenes where |z| is used.
            // Only enemies with hasPreAttackAll ignore the lane; others need |x| below 1.
            float maxDis = 30f;
            if (RunnerHero.current.BackwardScene())
            {
                distance.z = Mathf.Abs(distance.z);
                maxDis = 25f;
            }
            if(hasPreAttackAll)
            {
                if (distance.z < maxDis)
                {
                    PreAttack();
                }
            }
            else if(distance.x > -1f && distance.x < 1f &&  distance.z < maxDis)
            {
                PreAttack();
            }
        }

        // Detects the frame the enemy crosses from in front of the hero to behind it (the sign of
        // z flips, reversed in backward scenes) and runs the pass-by damage check exactly once.
        if (!passThroughGrid)
        {
            if(lastGetTransformPoint == Vector3.zero)
            {
                lastGetTransformPoint = distance;
            }
            else
            {
                 if (RunnerHero.current.BackwardScene() == false && lastGetTransformPoint.z >= 0f
                    || RunnerHero.current.BackwardScene() == true && lastGetTransformPoint.z <= 0f)
                {
                    if (RunnerHero.current.BackwardScene() == false && distance.z < 0f
                    || RunnerHero.current.BackwardScene() == true && distance.z > 0f)
                    {
                        passThroughGrid = true;

                        DetectIfDamage(RunnerHero.current.GetTransformPointNotModel(transform.position));
                    }
                }
            }
        }

        // After passing, ordinary enemies are removed once 10 units behind the hero, or as soon as
        // they cross in backward scenes, and count as evaded if they were not dying.
        if (passThroughGrid && !enemyIsBoss)
        {
            float offsetKill = 10f;
            if (RunnerHero.current.BackwardScene())
                offsetKill = 0;
            if (RunnerHero.current.BackwardScene() == false && distance.z < -offsetKill
               || RunnerHero.current.BackwardScene() == true && distance.z > +offsetKill)
            {
                if(!isDying)
                    RunnerHero.current.hudSystem.AddEvadeEnemy();
                KillImmediate();
                return;
            }
        }

        UpdateAttackPrepare(distance);

        // allLanesAttack enemies slash on every frame they are within the z window, whatever the
        // lane.
        if (allLanesAttack && distance.z < allLanesAttackDistanceCurrent && distance.z > -allLanesAttackDistanceCurrent)
        {
            SlashDeath();
            return;
        }

        if(enemyWinPose && GetComponent<Rigidbody>() != null)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Animation>().Stop();
            return;
        }
        
        Renderer rend = null;

        if (playerModel != null)
        {
            if (playerModel.GetComponent<Renderer>() != null)
                rend = playerModel.GetComponent<Renderer>();
        }

        if (playerModelRenderer != null)
        {
            if (playerModelRenderer.GetComponent<Renderer>() != null)
                rend = playerModelRenderer.GetComponent<Renderer>();
        }

        // Off screen after appearing, the timer climbs and removes the enemy after 3 s. In
        // backward scenes an enemy that leaves the screen ahead of the hero within the first 2 s
        // counts as evaded and jumps to 2.8 s, so it goes about 0.2 s later. On screen the timer
        // runs negative, and past -0.1 s the spawn shout plays once.
        if (rend != null)
        {
            if(!rend.isVisible)
            {
                if (haveAppearedOnScreen)
                {
                    if (timeNotVisible < 0f)
                        timeNotVisible = 0f;
                    timeNotVisible += Time.deltaTime;
                    if (timeNotVisible < 2f)
                    { 
                        if (RunnerHero.current.BackwardScene())
                        {
                            if (RunnerHero.current.GetTransformPoint(transform.position).z > 0f)
                            {
                                if (!isDying)
                                    RunnerHero.current.hudSystem.AddEvadeEnemy();
                                timeNotVisible = 2.8f;
                            }
                        }
                    }
                    

                if (timeNotVisible > 3f)
                    {
                    KillImmediate();
                }
                return;
                }
            }
            else
            {
                haveAppearedOnScreen = true;
                if (timeNotVisible > 0f)
                    timeNotVisible = 0f;
                else
                {
                    timeNotVisible -= Time.deltaTime;
                    if(timeNotVisible < -0.1f)
                    {
                        if (enemyShouted == false)
                        {
                            enemyShouted = true;
                            PlaySound(soundSpawn);
                        }
                    }
                }
            }
        }

        if(alwaysLook > 0 || alwaysLook == -1)
        {
            LookAtPlayer_Instant();
        }

        // A dying enemy waits until the animator reaches the Death state on layer 0, or the legacy
        // clip has stopped, then emits the kill particle and is removed.
        if (isDying)
        {
            try
            {
                if ((enemyAnimator != null && enemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Death")) || 
                    (playerModel != null && playerModel.GetComponent<Animation>() != null && !playerModel.GetComponent<Animation>().isPlaying))
                {
                    if (lockTransform != null)
                        RunnerHero.current.GenerateKillParticle(lockTransform);
                    else
                        RunnerHero.current.GenerateKillParticle(transform);
                    KillImmediate();
                }
            }
            catch (MissingComponentException)
            {
            }
            return;
        }

        // The pitfall state ends in the late part of the Jump animation, from 70% to the end of
        // the clip.
        if (pitfallZone && IsPlaying(0, "Jump", 0.7f, 1f))
        {
            EnterPitfall(false);
        }

        // Enemies without an animator loop the legacy run clip whenever nothing else is playing.
        if(enemyAnimator == null)
        {
            if (playerModel != null && playerModel.GetComponent<Animation>() != null && !playerModel.GetComponent<Animation>().isPlaying && playerModel.GetComponent<Animation>()["run"])
            {
                playerModel.GetComponent<Animation>().Play("run");
            }
        }

        
        if ((RunnerHero.DebugMode && Input.GetKeyDown(KeyCode.R)) || IsOutofBounds())
        {
            if(GetComponent<AudioSource>() != null)
                GetComponent<AudioSource>().Stop();
            KillImmediate();
            return;
        }

        RunnerHero.current.AllowCameraRotate(false);
    }

    /// <summary>
    /// Fires Attack Prepare once when the enemy enters the prepare window. A value of 1000 or more
    /// counts down one per second; after an appear reveal it starts at 1001, so about one second
    /// later the enemy is retagged Enemy and the window is closed by setting it to 0.
    /// </summary>
    public void UpdateAttackPrepare(Vector3 distance)
    {
        if (attackPrepareDistanceCurrent >= 1000)
        {
            attackPrepareDistanceCurrent -= Time.deltaTime;
            if (attackPrepareDistanceCurrent <= 1000)
            {
                transform.tag = "Enemy";
                attackPrepareDistanceCurrent = 0;
            }
            return;
        }
        float prepareDistance = attackPrepareDistanceCurrent;
        // This is a symmetric window on the hero-local z axis, so it works for both forward and
        // backward scenes. For example, with prepareDistance = 5 it fires while z lies between -5 and 5.
        if (attackPrepareDistanceCurrent != 0f && distance.z < prepareDistance && distance.z > -prepareDistance)
        {
            ActivateState(m_AttackPrepare);
            attackPrepareDistanceCurrent = 0f;

            if(appearAfterPrepareCurrent)
            {
                // Starts the retag countdown; the enemy stays unhittable while the reveal plays.
                attackPrepareDistanceCurrent = 1001;
                GetComponent<Animation>().Play();
                appearAfterPrepareCurrent = false;
                enemyAnimator.gameObject.SetActive(true);
                shadowObject.gameObject.SetActive(true);
                ActivateState(m_Intro, UnityEngine.Random.Range(0, 3), true);
                Blink(1f);
            }
            if(patternAfterPrepareCurrent)
            {
                GetComponent<Animation>().Play();
                patternAfterPrepareCurrent = false;
            }
        }
    }

    public void ShootAt_Player()
    {
        ShootAt().transform.LookAt(RunnerHero.current.playerModel.transform.position);
    }

    public void ShootAt_Front()
    {
        ShootAt().transform.rotation = transform.rotation;
    }

    /// <summary>
    /// Spawns a new copy of the projectile prefab at the enemy's position; the public wrappers then
    /// set its facing toward the hero model or along the enemy's heading.
    /// </summary>
    GameObject ShootAt()
    {
        GameObject projectile = UnityEngine.MonoBehaviour.Instantiate(ShootsProjectile.gameObject);
        projectile.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        return projectile;
    }

    /// <summary>
    /// Starts a slash if attacks are allowed. The legacy path doesn't restart a slash already
    /// playing, and it needs playerModel assigned. canKill is set afterwards either way.
    /// </summary>
    public void Attack()
    {
        if (!canAttack)
            return;

        if (enemyAnimator == null)
        {
            if (playerModel.GetComponent<Animation>() != null)
            {
                if (playerModel.GetComponent<Animation>().IsPlaying("slash"))
                {
                    return;
                }
                else if (playerModel.GetComponent<Animation>()["slash"])
                {
                    playerModel.GetComponent<Animation>().Play("slash");
                }
            }
        }
        else
        {
            ActivateState(m_Slash); m_Slash_bool = true;
        }
        
        canKill = true;
    }

    /// <summary>
    /// Returns false, without adding, when the roster is missing or already holds maxEnemy entries.
    /// </summary>
    public static bool AddRemainingEnemiesToKill(RunnerEnemy enemy)
    {
        if (remainingEnemies == null)
            return false;
        
        if (remainingEnemies.Count >= maxEnemy)
            return false;
        
        remainingEnemies.Add(enemy.gameObject);
        return true;
    }

    public static bool RemoveRemainingEnemiesToKill(RunnerEnemy removeEnemy)
    {
        return RemoveRemainingEnemiesToKill(removeEnemy.gameObject);
    }

    public static bool RemoveRemainingEnemiesToKill(GameObject removeEnemy)
    {
        return remainingEnemies.Remove(removeEnemy);
    }

    /// <summary>
    /// Iterates over a copy because KillImmediate itself removes the enemy from the roster; enemies
    /// whose removal is refused stay listed.
    /// </summary>
    public static void KillAllEnemies()
    {
        foreach (GameObject go in remainingEnemies.ToArray())
        {
            if (go.GetComponent<RunnerEnemy>().KillImmediate())
            {
                remainingEnemies.Remove(go);
            }
        }
    }
#region MECANIM
    /// <summary>
    /// Animator parameter hashes, static and shared by all enemies; -1 until the first Awake runs
    /// InitMecanimAll.
    /// </summary>
    public static int m_Speed = -1;
    public static int m_Direction = -1;
    public static int m_Slash = -1;
    public static int m_EnemyWin = -1;
    public static int m_AttackPrepare = -1;
    public static int m_Restart = -1;
    public static int m_Death = -1;
    public static int m_Intro = -1;
    public static int m_Damage = -1;
    public static int m_PrepareSlash = -1;
    public static int m_Randomizer = -1;
    public static int m_PitfallJump = -1;
    static int m_Jump = -1;
    static int m_Slide = -1;

    void InitMecanim(ref int variable, string parameter)
    {
        variable = Animator.StringToHash(parameter);
    }

    /// <summary>
    /// Hashes every parameter name this class uses. StringToHash always gives the same value for a
    /// name, so each enemy recomputing them is harmless.
    /// </summary>
    void InitMecanimAll()
    {
        InitMecanim(ref m_Slash, "Slash");
        InitMecanim(ref m_Jump, "Jump");
        InitMecanim(ref m_Slide, "Slide");
        InitMecanim(ref m_Randomizer, "Randomizer");
        InitMecanim(ref m_EnemyWin, "Enemy Win");
        InitMecanim(ref m_Death, "Death");
        InitMecanim(ref m_Restart, "Restart");
        InitMecanim(ref m_Speed, "Speed");
        InitMecanim(ref m_Direction, "Direction");
        InitMecanim(ref m_AttackPrepare, "Attack Prepare");
        InitMecanim(ref m_Intro, "Intro");
        InitMecanim(ref m_Damage, "Damage");
        InitMecanim(ref m_PrepareSlash, "Prepare Slash");
        InitMecanim(ref m_PitfallJump, "Pitfall Jump");
    }

    /// <summary>
    /// Every ActivateState overload does nothing without an animator, so legacy-animation enemies
    /// can call them freely.
    /// </summary>
    public void ActivateState(int state)
    {
        if (enemyAnimator)
        {
            enemyAnimator.SetBool(state, true);
        }
    }

    public void ActivateState(int state, bool value)
    {
        if (enemyAnimator)
        {
            enemyAnimator.SetBool(state, value);
        }
    }

    public void ToggleState(int state)
    {
        if (enemyAnimator)
        {
            enemyAnimator.SetBool(state, !enemyAnimator.GetBool(state));
        }
    }

    public void ActivateState(int state, float value)
    {
        if (enemyAnimator)
        {
            enemyAnimator.SetFloat(state, value);
        }
    }

    /// <summary>
    /// The isInt argument only picks this overload; its value is ignored.
    /// </summary>
    public void ActivateState(int state, int value, bool isInt)
    {
        if (enemyAnimator)
        {
            enemyAnimator.SetInteger(state, value);
        }
    }

    /// <summary>
    /// Lowers each bool raised together with its _bool flag this frame (PrepareSlash is set back to
    /// 0), so it reaches the animator as a one-frame pulse. Then it sets Backward to match the
    /// scene direction.
    /// </summary>
    void ResetMecanimValues()
    {
        if (enemyAnimator == null)
            return;

        if (m_Slash_bool)
        {
            enemyAnimator.SetBool(m_Slash, false);
        }
        if (m_Slide_bool)
        {
            enemyAnimator.SetBool(m_Slide, false);
        }
        if (m_Jump_bool)
        {
            enemyAnimator.SetBool(m_Jump, false);
        }

        if (m_Death_bool)
        {
            enemyAnimator.SetBool(m_Death, false);
        }
        if (m_Damage_bool)
        {
            enemyAnimator.SetBool(m_Damage, false);
        }
        if (m_PrepareSlash_bool)
        {
            enemyAnimator.SetInteger(m_PrepareSlash, 0);
        }

        m_Death_bool = false;
        m_Damage_bool = false;
        m_PrepareSlash_bool = false;

        m_Slash_bool = false;
        m_Jump_bool = false;
        m_Slide_bool = false;
        if (RunnerHero.current.BackwardScene())
        {
            enemyAnimator.SetBool("Backward", true);
        }
        else
        {
            enemyAnimator.SetBool("Backward", false);
        }
    }

    /// <summary>
    /// Flags for which pulse parameters were raised this frame; only Slash, Slide, Jump, Death,
    /// Damage and PrepareSlash are read by ResetMecanimValues.
    /// </summary>
    public bool m_Speed_bool;
    public bool m_Direction_bool;
    public bool m_Slash_bool;
    public bool m_EnemyWin_bool;
    public bool m_AttackPrepare_bool;
    public bool m_Death_bool;
    public bool m_Intro_bool;
    public bool m_Damage_bool;
    public bool m_PrepareSlash_bool;
    public bool m_Randomizer_bool;
    public bool m_PitfallJump_bool;
    public bool m_Jump_bool;
    public bool m_Slide_bool;

    void LateUpdate()
    {
        if (enemyAnimator == null)
            return;
        ResetMecanimValues();
    }

    /// <summary>
    /// Eases mecanimSpeed toward the target at rate 50, then sends Speed 0 or 1 only when it
    /// crosses 0.1, so the animator isn't updated every frame. Despite its name, animatedRunning is
    /// true while the speed is below the threshold. direction isn't used.
    /// </summary>
    public void SetMecanimLocomotion(float direction, float speed)
    {
        if (mecanimSpeed == speed)
            return;
        float previousMecanimValue = mecanimSpeed;
        mecanimSpeed = Mathf.Lerp(mecanimSpeed, speed, Time.deltaTime * 50f);
        if (mecanimSpeed < 0.1f)
        {
            if (!animatedRunning)
                ActivateState(m_Speed, 0f);
            animatedRunning = true;
        }
        else
        {
            if (animatedRunning)
                ActivateState(m_Speed, 1f);
            animatedRunning = false;
        }
    }

    bool animatedRunning = true;
#endregion

    void OnCollisionEnter(Collision hit)
    {
        CollideWithObjects(hit.collider);
    }

    void OnTriggerEnter(Collider hit)
    {
        CollideWithObjects(hit);
    }

    void OnTriggerStay(Collider hit)
    {
        CollideWithObjects(hit);
    }

    /// <summary>
    /// Reacts by the tag of what it touched: another enemy nudges it back, and an EnemyTrigger can
    /// make it stop, jump, slide, smash a crate or enter a pitfall. Triggers marked backwardOnly
    /// work only in backward scenes, and the others only in forward scenes.
    /// </summary>
    void CollideWithObjects(Collider hit)
    {
        switch (hit.transform.tag)
        {
            case "Enemy":
                CollidedWithAnEnemy();
                break;
            case "EnemyTrigger":
                {
                    EnemyTrigger enemyTrigger = hit.GetComponent<EnemyTrigger>();
                    PlatformObjectStatic platform = null;
                    MovingTrap trap = null;
                    if (enemyTrigger != null)
                    {
                        if (enemyTrigger.backwardOnly)
                        {
                            if (!RunnerHero.current.BackwardScene())
                                return;
                        }
                        else if (RunnerHero.current.BackwardScene())
                            return;
                        
                        trap = enemyTrigger.movingTrap;
                        platform = enemyTrigger.platformObjectStatic;
                    
                        if (platform != null)
                        {
                            // An active moving trap blocks the way until it has ended or nearly
                            // ended.
                            if (trap != null && !trap.HasEndedOrNearEnd())
                            {
                                CollidedWithAnObject();
                                break;
                            }

                            // Crates are smashed only by enemies allowed to destroy doodads; other
                            // enemies fall through to the platform state check.
                            if (platform.crate)
                            {
                                if (canDestroyDoodads)
                                {
                                    platform.Smash();
                                    break;
                                }
                            }
                            if (platform.pitfall)
                            {
                                EnterPitfall(true);
                            }
                            switch (platform.platformState)
                            {
                                case PlatformState.Jump:
                                    Jump();
                                    break;
                                case PlatformState.Slide:
                                    Slide();
                                    break;
                                default:
                                    if (avoidObstacles)
                                        CollidedWithAnObject();
                                    break;
                            }
                        }
                        else if(enemyTrigger.enemyStand)
                        {
                            CollidedWithAnObject();
                        }
                        else
                        {
                            Jump();
                        }
                    } 
                }
                break;
        }
    }

    bool alreadyVoicedJump;
    bool alreadyVoicedSlide;

    /// <summary>
    /// Each jump and slide runs at most once per life; the flags are cleared in RestartVariables.
    /// </summary>
    void Slide()
    {
        if (alreadyVoicedSlide)
            return;
        alreadyVoicedSlide = true;
        ActivateState(m_Slide); m_Slide_bool = true;
        PlaySound(soundSlide);
    }

    void Jump()
    {
        if (alreadyVoicedJump)
            return;
        alreadyVoicedJump = true;
        // Flying enemies use up the jump but neither animate nor voice it.
        if (isFlyingEnemy)
        {
            return;
        }
        ActivateState(m_Jump); m_Jump_bool = true;
        PlaySound(soundJump);
    }

    /// <summary>
    /// Steps back 3 units along local -z so two overlapping enemies separate, unless this enemy has
    /// stopped running.
    /// </summary>
    void MoveBack()
    {
        if (stopRunning)
            return;
        transform.Translate(Vector3.forward * -3f, Space.Self);
    }

    /// <summary>
    /// After stopping more than once, the enemy no longer steps back on contact with other enemies.
    /// </summary>
    void CollidedWithAnEnemy()
    {
        if (timesStoppedRunning > 1)
            return;
        MoveBack();
    }

    void CollidedWithAnObject()
    {
        StopRunning();
    }

    /// <summary>
    /// Slows the movement pattern and sets the AttackPrepare bool by name each frame the pre-attack
    /// window holds.
    /// </summary>
    void PreAttack()
    {
        patternObject.SlowDown();
        enemyAnimator.SetBool("AttackPrepare", true);
    }

    int timesStoppedRunning;
    public bool stopRunning;
    public bool pitfallZone;

    void StopRunning()
    {
        timesStoppedRunning++;
        stopRunning = true;
    }

    public bool IsPlaying(int layer, string anim)
    {
        return IsPlaying(layer, anim, 0.2f, 1f);
    }


    /// <summary>
    /// True when the given layer's current state has that name and its normalized time lies in the
    /// range; the one-argument form uses 0.2 to 1. It needs enemyAnimator to be assigned.
    /// </summary>
    public bool IsPlaying(int layer, string anim, float normStart, float normEnd)
    {
        var stateinfo = enemyAnimator.GetCurrentAnimatorStateInfo(layer);
        if (stateinfo.IsName(anim))
        {
            if (stateinfo.normalizedTime >= normStart && stateinfo.normalizedTime <= normEnd)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the Pitfall Jump bool and hides the shadow while the enemy is in a pitfall; Update
    /// leaves the pitfall near the end of the Jump animation.
    /// </summary>
    public void EnterPitfall(bool enter)
    {
        ActivateState(m_PitfallJump, enter);
        if(shadowObject != null)
            shadowObject.gameObject.SetActive(!enter);
        pitfallZone = enter;
    }
}
