// The chapter's boss: a spawner of its own (RunnerEnemySpawnerChapterBoss) whose wave brings the boss, which
// rides ahead of the hero, switches lanes and attacks: its Animator's states (prepare, attack) warn the lane and shoot
// a projectile down it (RunnerEnemyGridProjectile); after its attacks it is open to a slash (its weak point shows).
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        static readonly string[] s_Bosses = { "Red Oni", "Tengu Lord", "Inudoro" };

        /// <summary>The boss spawner, which a regular mission picks every `level` (10) spawners (RunnerHero.PickSpawner).</summary>
        static void Boss(RunnerHero hero, int chapter)
        {
            hero.hudSystem.bossBattleEffectObjectOriginal.mainText.text = "BOSS BATTLE";
            Add<Camera>(New<CinematicCamera>("Cinematic Camera", hero.cameraPivot, false).gameObject);
            GameObject folder = Enemy("Boss", false);
            Transform body = folder.transform.GetChild(0);
            body.localPosition = new Vector3(0, 0, 12); // within a slash's reach (RunnerHero.Slash: 15)
            RunnerEnemy enemy = body.GetComponent<RunnerEnemy>();
            enemy.enemyIsBoss = enemy.bossParentToPlayer = enemy.positionStatic = enemy.cinematicDeath = true;
            enemy.autoAlertLane = enemy.attackable = false;
            enemy.life = 3; // two hits: KillMe kills once a hit leaves one life
            enemy.deathAnimations = 1;
            enemy.playerDeath = PlayerDeath.Boss;
            enemy.attackableTransform = Obj("Weak Point", body);
            enemy.attackableTransform.SetActive(false);
            Add<RunnerEnemyCinematicDeath>(body.gameObject);

            RunnerEnemyBoss boss = Add<RunnerEnemyBoss>(body.gameObject);
            enemy.enemyBoss = body.GetComponent<EnemyPatternModel>().boss = boss;
            boss.runnerEnemy = enemy;
            boss.bossName = s_Bosses[chapter - 1];
            boss.bossIsInudoro = chapter == 3;
            boss.bossCanMoveLane = true;
            boss.projectileSpawner = Obj("Projectile Spawner", body).transform;
            boss.projectileSpawner.localPosition = new Vector3(0, 3, 0);
            boss.preprojectileParticle = Obj("Charge Particle", body);
            boss.preprojectileParticle.SetActive(false);
            GameObject shot = Prefab("Boss Projectile");
            Add<RunnerEnemyGridProjectile>(shot);
            SpawnObjectOnDeath impact = Add<SpawnObjectOnDeath>(shot);
            impact.deathObject = Prefab("Projectile Impact").transform;
            Add<DestroyInSeconds>(impact.deathObject.gameObject).seconds = 0.25f;
            boss.laneProjectile = Pool(shot, 3);

            // Layer 0: the intro (its clip pops the banner through the model's relay), then idle; "Prepare Slash" = n
            // readies attack n, "Slash" fires it. Layer 1 takes the hit reaction (RunnerEnemyBoss.Damage plays "Intro").
            RuntimeAnimatorController controller = new RuntimeAnimatorController { layerCount = 2 };
            AnimationClip intro = AnimClip("Boss Intro", 1.5f);
            intro.AddEvent(new AnimationEvent { time = 1f, functionName = "PopupBoss" });
            controller.SetStateClip("Intro", intro);
            controller.SetDefaultState("Intro");
            controller.SetStateClip("Idle", AnimClip("Boss Idle", 1f));
            controller.AddExitTransition("Intro", "Idle");
            controller.SetStateClip("Death", AnimClip("Boss Death", 1f));
            controller.AddTransition(null, "Death", "Death", 1);
            LanePosition[] lanes = { LanePosition.Left, LanePosition.Middle, LanePosition.Right, LanePosition.NoLeft, LanePosition.NoMiddle, LanePosition.NoRight, LanePosition.All };
            for (int n = 1; n <= lanes.Length; n++)
            {
                controller.SetStateClip("Prepare " + n, AnimClip("Boss Prepare " + n, 2f));
                controller.SetStateClip("Attack " + n, AnimClip("Boss Attack " + n, 0.5f));
                controller.AddTransition(null, "Prepare " + n, "Prepare Slash", n);
                controller.AddTransition("Prepare " + n, "Attack " + n, "Slash", 1);
                controller.AddExitTransition("Attack " + n, "Idle");
            }
            enemy.enemyAnimator.runtimeAnimatorController = controller;
            boss.bossGridAlert = lanes.Select((l, i) => new BossAttackData { state = "Prepare " + (i + 1), laneAttack = l }).ToArray();
            boss.bossAttack = lanes.Select((l, i) => new BossAttackData { state = "Attack " + (i + 1), laneAttack = l }).ToArray();
            boss.bossVulnerable = new[] { new BossVulnerableData { state = "Idle" } };

            RunnerEnemySpawnerChapterBoss spawner = Add<RunnerEnemySpawnerChapterBoss>(Obj("Chapter Boss", hero.spawners));
            spawner.level = 10;
            spawner.levelSettings = new LevelSettings { genericEnemies = false, collectables = false, buffs = false };
            spawner.enemySpawn = new[] { Wave(Pool(folder, 1), EnemySpawn.SpawnPosition.Middle) };
        }
    }
}
