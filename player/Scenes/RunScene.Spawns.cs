// What the run spawns: TileCanvas's pickups and the enemy spawners with their spawn folders (enemies and traps).
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        /// <summary>
        /// tileSet gets three empty slots. The Mook pool here holds a prefab of its own, separate
        /// from the Mook folder that Spawners builds, since each Enemy call makes a new one.
        /// </summary>
        static TileCanvas Tiles()
        {
            TileCanvas tiles = Add<TileCanvas>(Obj("Tile Canvas"));
            tiles.tileSet = new PivotTileSets[3];
            tiles.genericEnemySpawn = Pool(Enemy("Mook", false), 2);
            // The common pickups allow up to 30 rubies and 2 sakura (MemoryFragment) at once.
            tiles.genericCollectableSpawn = new[] { Pool(Pickup("Ruby", CollectableType.Ruby), 30), Pool(Pickup("Sakura", CollectableType.MemoryFragment), 2) };
            GameObject effect = Prefab("Buff Taken");
            // The rare pickups are four buff pickups, the first four of the HUD's buffs, all
            // sharing the one Buff Taken effect. The key and the slot-machine token follow, giving
            // six pools with a limit of 1 each.
            tiles.rareCollectableSpawn = new[] { BuffSkills.Magnet, BuffSkills.SpeedUp, BuffSkills.UnlimitedShuriken, BuffSkills.ComboMaker }
                .Select(b =>
                {
                    GameObject prefab = Prefab("Buff " + b);
                    CollectableBuffObject buff = Add<CollectableBuffObject>(Touchable("Buff Pickup", prefab.transform));
                    buff.buffSkill = b;
                    buff.deathObject = effect.transform;
                    return Pool(prefab, 1);
                })
                .Concat(new[] { Pool(Pickup("Key", CollectableType.Key), 1), Pool(Pickup("Slot Machine Token", CollectableType.SlotMachine), 1) })
                .ToArray();
            return tiles;
        }

        /// <summary>A child that the hero's trigger meets.</summary>
        static GameObject Touchable(string name, Transform parent, float size = 2f)
        {
            GameObject go = Obj(name, parent);
            BoxCollider box = Add<BoxCollider>(go);
            box.isTrigger = true;
            // size sets every side, so the default gives a 2 × 2 × 2 trigger box.
            box.size = Vector3.one * size;
            return go;
        }

        /// <summary>A pickup: the pooled object, whose child is collected (and hides its parent).</summary>
        static GameObject Pickup(string name, CollectableType type)
        {
            GameObject prefab = Prefab(name);
            // The collider and CollectableObject sit on the child, while the pool holds the parent
            // prefab.
            Add<CollectableObject>(Touchable(name + " Pickup", prefab.transform)).collectableType = type;
            return prefab;
        }

        /// <summary>An enemy's spawn folder: the folder plays the wave's pattern; its child is the enemy.</summary>
        static GameObject Enemy(string name, bool ranged)
        {
            GameObject folder = Prefab(name + " Folder");
            Add<Animation>(folder);
            GameObject body = Obj(name, folder.transform);
            body.tag = "Enemy";
            // Fill runs first, so unset array fields start empty. The pattern system then points
            // back at this enemy, and the EnemyPatternModel shares the enemy's Animator.
            RunnerEnemy enemy = Fill(Add<RunnerEnemy>(body));
            enemy.patternObject = Add<EnemyPatternSystem>(body);
            enemy.patternObject.runnerEnemy = enemy;
            enemy.enemyAnimator = Add<Animator>(body);
            Add<EnemyPatternModel>(body).anim = enemy.enemyAnimator;
            Add<BoxCollider>(body).size = new Vector3(2, 2, 2);
            Add<Rigidbody>(body);
            Add<AudioSource>(body);
            Add<Animation>(body);
            enemy.playerModel = Obj(name + " Model", body.transform).transform;
            // Ranged enemies take Projectile as their PlayerDeath and melee ones take Mook. Only
            // ranged enemies get a RunnerEnemyRanged, with an arrow prefab carrying
            // RunnerEnemyProjectile.
            enemy.playerDeath = ranged ? PlayerDeath.Projectile : PlayerDeath.Mook;
            enemy.autoAlertLane = true;
            if (ranged)
            {
                RunnerEnemyRanged archer = Add<RunnerEnemyRanged>(body);
                archer.aimsAtEnemy = true;
                archer.ShootsProjectile = Prefab(name + " Arrow");
                Add<RunnerEnemyProjectile>(archer.ShootsProjectile);
            }
            return folder;
        }

        /// <summary>A trap's spawn folder: an obstacle met jumping, sliding, or (a crate) smashed.</summary>
        static GameObject Trap(string name, PlatformState state, bool crate = false, bool pitfall = false, bool moving = false)
        {
            GameObject folder = Prefab(name);
            // A static trap is the folder itself. A moving one puts the trap component and its
            // trigger on a Blade child, and the folder gets the swing.
            GameObject body = moving ? Obj(name + " Blade", folder.transform) : folder;
            PlatformObjectStatic trap = Add<PlatformObjectStatic>(body);
            trap.platformState = state;
            trap.crate = crate;
            trap.pitfall = pitfall;
            // Every trap built here is marked spawned, and every trap's trigger box is 3 wide, 2
            // high and 2 deep.
            trap.spawned = true;
            BoxCollider box = Add<BoxCollider>(body);
            box.isTrigger = true;
            box.size = new Vector3(3, 2, 2);
            if (!moving) return folder;
            MovingTrap swing = Add<MovingTrap>(folder);
            Add<AudioSource>(folder);
            // The Swing clip lasts 1 second and becomes the folder's default clip.
            swing.anim = Clips(folder, 1f, "Swing");
            // In front of the blade, where an enemy that meets it slides under (the hero's trigger finds no trap above it).
            GameObject front = Touchable("Enemy Trigger", folder.transform);
            front.tag = "EnemyTrigger";
            front.transform.localPosition = new Vector3(0, 0, 4);
            // The trigger placed 4 ahead points at the blade's trap component, not at the folder.
            Add<EnemyTrigger>(front).platformObjectStatic = trap;
            return folder;
        }

        static EnemySpawn Wave(SpawnableData pool, EnemySpawn.SpawnPosition lane, int amount = 1, float rate = 1f, AnimationClip pattern = null)
        {
            // Every wave starts with nextSpawn at 1. amount and rate default to 1, and pattern
            // defaults to none.
            return new EnemySpawn { spawnData = pool, position = lane, amount = amount, rate = rate, nextSpawn = 1f, pattern = pattern };
        }

        static GameObject Spawners()
        {
            GameObject root = Obj("Spawners");
            // One 2-second Run At Hero clip is shared as the pattern of all enemy waves here,
            // while trap waves get no pattern.
            AnimationClip run = AnimClip("Run At Hero", 2f);
            // Each pool is built once and shared by every wave that names it, so the three Mooks
            // waves draw from one pool of 4.
            SpawnableData mooks = Pool(Enemy("Mook", false), 4), archers = Pool(Enemy("Archer", true), 2);
            SpawnableData jumps = Pool(Trap("Jump Trap", PlatformState.Jump), 3), slides = Pool(Trap("Slide Trap", PlatformState.Slide), 3);
            // A pitfall is met jumping. A crate has PlatformState.None and is marked as a crate,
            // and the blade trap is met sliding.
            SpawnableData crates = Pool(Trap("Crate", PlatformState.None, crate: true), 3), pits = Pool(Trap("Pitfall", PlatformState.Jump, pitfall: true), 2);
            SpawnableData blades = Pool(Trap("Blade Trap", PlatformState.Slide, moving: true), 2);
            // There are three spawners: Mooks and Obstacles at level 0, and Archers And Blades at
            // level 2. In Mooks, the left wave spawns 2 at rate 1.2.
            var spawners = new (string name, int level, EnemySpawn[] waves)[]
            {
                ("Mooks", 0, new[] { Wave(mooks, EnemySpawn.SpawnPosition.Middle, 1, 1f, run), Wave(mooks, EnemySpawn.SpawnPosition.Left, 2, 1.2f, run), Wave(mooks, EnemySpawn.SpawnPosition.Right, 1, 1f, run) }),
                ("Obstacles", 0, new[] { Wave(jumps, EnemySpawn.SpawnPosition.All), Wave(slides, EnemySpawn.SpawnPosition.All), Wave(crates, EnemySpawn.SpawnPosition.NoMiddle) }),
                ("Archers And Blades", 2, new[] { Wave(archers, EnemySpawn.SpawnPosition.Right, 1, 1f, run), Wave(blades, EnemySpawn.SpawnPosition.All), Wave(pits, EnemySpawn.SpawnPosition.NoLeft) }),
            };
            foreach (var s in spawners)
            {
                RunnerEnemySpawner spawner = Add<RunnerEnemySpawner>(Obj(s.name, root.transform));
                spawner.level = s.level;
                spawner.enemySpawn = s.waves;
            }
            return root;
        }
    }
}
