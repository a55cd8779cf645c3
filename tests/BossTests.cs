// The chapter boss, met in a returning launch's run once the boss spawner's level of spawners have run: its
// banner, its warned lanes and shots, the windows in which slashes hurt it, and its death, which ends the area.
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Tests.RunTests;

namespace Tests
{
    public class BossTests
    {
        static RunnerHero Hero { get { return RunnerHero.current; } }
        static bool Alerted(int lane) { return Hero.hudSystem.movementGridsAlert[lane].gameObject.activeSelf; }
        static RunnerEnemyBoss Boss { get { return UnityEngine.Object.FindObjectOfType<RunnerEnemyBoss>(); } }
        static bool Open(RunnerEnemyBoss boss) { return boss != null && boss.runnerEnemy.attackableTransform.activeSelf; }


        /// <summary>A player who survives, one move: out of the boss's warned lane, a slash when it is open, a jump or slide
        /// over the trap in its lane (a slash for a crate), a tap on the lane of the enemy ahead.</summary>
        internal static void Play(Phone phone)
        {
            PlatformObjectStatic trap = Ahead<PlatformObjectStatic>(3, 7, p => Lane(Local(p)) == HeroLane);
            RunnerEnemy enemy = Ahead<RunnerEnemy>(3, 10, e => !e.isDying && !e.enemyIsBoss);
            if (Boss != null && Alerted(HeroLane)) phone.Execute("tap " + Lanes[Enumerable.Range(0, 3).FirstOrDefault(l => !Alerted(l))]);
            else if (Open(Boss) || trap != null && trap.crate) phone.Execute("tap " + Lanes[HeroLane]);
            else if (trap != null && Hero.platformState == PlatformState.None) phone.Execute(trap.platformState == PlatformState.Jump ? "swipe up" : "swipe down");
            else if (enemy != null) phone.Execute("tap " + Lanes[Lane(Local(enemy))]);
            else phone.Execute("wait 0.05");
        }

        /// <summary>A returning launch's run (no god mode), played until the boss comes.</summary>
        static Phone ToTheBoss()
        {
            Phone phone = IntroTests.Returning();
            phone.Execute("wait 0.2");
            for (float t = 0; t < 60 && !Hero.IsBossBattle(); t += 0.05f) Play(phone);
            Assert.True(Hero.IsBossBattle() && !Hero.isDying);
            Assert.Equal(11, Hero.GetSpawnCount()); // after the boss spawner's level (10) of spawners
            return phone;
        }

        [Fact]
        public void TheBossComesWithItsBannerShootsWarnedLanesOpensUpToSlashesAndItsDeathEndsTheArea()
        {
            Phone phone = ToTheBoss();
            phone.Execute("wait 1.1");
            string shown = phone.Execute("show");
            Assert.Contains("Banner Title: BOSS BATTLE", shown);
            Assert.Contains("Banner Subtitle: Red Oni", shown);
            RunnerEnemyBoss boss = Boss;
            int warned = 0, shots = 0, windows = 0;
            bool open = false;
            for (float t = 0; t < 40 && Hero.IsBossBattle(); t += 0.05f)
            {
                warned += Alerted(Lane(Local(boss))) ? 1 : 0;
                shots += UnityEngine.Object.FindObjectsOfType<RunnerEnemyGridProjectile>().Length;
                windows += !open && Open(boss) ? 1 : 0;
                open = Open(boss);
                Play(phone);
                Assert.False(Hero.isDying);
            }
            Assert.True(warned > 0 && shots > 0);
            Assert.Equal(2, windows); // life 3: a hit in each window
            Assert.Equal(1, Hero.hudSystem.currentScore.bossCount);
            phone.Execute("wait 6");
            Assert.StartsWith("scenes: Additive Load System Chapter 1, Area 1, Area 2, DontDestroyOnLoad\n", phone.Execute("show"));
        }

        [Fact]
        public void ASlashBeforeTheBossOpensUpMissesAndItsShotKillsTheHeroInItsLane()
        {
            Phone phone = ToTheBoss();
            phone.Execute("tap " + Lanes[HeroLane]);
            Assert.True(Hero.cantAttackBalloon.gameObject.activeSelf);
            Assert.False(Boss.runnerEnemy.hitStun);
            for (float t = 0; t < 15 && !Hero.isDying; t += 0.05f)
                phone.Execute(Lane(Local(Boss)) == HeroLane ? "wait 0.05" : Lane(Local(Boss)) < HeroLane ? "swipe left" : "swipe right");
            Assert.Equal(PlayerDeath.Projectile, TipDatabase.nextTip);
            Assert.Equal(0, Hero.hudSystem.currentScore.bossCount);
        }
    }
}
