// The run, started as a returning launch starts it (straight into the next mission's chapter scene), past
// its area loading: the route, the controls, enemies and traps, pickups and buffs, the HUD, the pause and the death.
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RunTests
    {
        static RunnerHero Hero { get { return RunnerHero.current; } }

        /// <summary>A returning launch (god mode from the settings unless it is to die), once its area is in.</summary>
        static Phone Run(bool god = true, int level = 0, int buffLevel = 0)
        {
            string data = Fresh.NewDataFolder();
            Fresh.Phone(data);
            PlayerPrefs.SetInt("TimesAppOpened", 1);
            PlayerPrefs.SetInt("SettingsGodMode", god ? 1 : 0);
            PlayerPrefs.SetInt("Level", level);
            foreach (BuffSkills b in Enum.GetValues(typeof(BuffSkills))) PlayerPrefs.SetInt("BUFF_" + b, buffLevel);
            PlayerPrefs.Save();
            Phone phone = IntroTests.Installed(data);
            phone.Execute("wait 0.2");
            return phone;
        }

        // What the run's tests (and the boss, tutorial and end tests) share: the lane buttons, where things are
        // from the hero, waiting for something to happen.
        internal static readonly string[] Lanes = { "Lane Left", "Lane Middle", "Lane Right" };

        internal static Vector3 Local(Component c) { return Hero.GetTransformPointNotModel(c.transform.position); }

        internal static int Lane(Vector3 local) { return local.x > 1 ? 2 : local.x < -1 ? 0 : 1; }

        internal static int HeroLane { get { return Lane(Hero.playerModel.transform.localPosition); } }

        static ScoreTable Score { get { return Hero.hudSystem.currentScore; } }

        /// <summary>Waits in small steps until the condition holds (or the time is up); true if it held.</summary>
        internal static bool WaitFor(Phone phone, Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += 0.05f) phone.Execute("wait 0.05");
            return done();
        }

        /// <summary>The nearest live T within that reach ahead of the hero, or null.</summary>
        internal static T Ahead<T>(float from, float to, Func<T, bool> which = null) where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().Where(c => (which == null || which(c)) && Local(c).z > from && Local(c).z < to)
                .OrderBy(c => Local(c).z).FirstOrDefault();
        }

        /// <summary>Runs that long, tapping the lane of the nearest pickup ahead.</summary>
        static void Collect(Phone phone, float seconds, Func<bool> done)
        {
            for (float t = 0; t < seconds && !done(); t += 0.1f)
            {
                Component pickup = Ahead<Component>(2, 40, c => c is CollectableObject || c is CollectableBuffObject);
                if (pickup != null && Lane(Local(pickup)) != HeroLane) phone.Execute("tap " + Lanes[Lane(Local(pickup))]);
                RunnerEnemyBoss boss = UnityEngine.Object.FindObjectOfType<RunnerEnemyBoss>();
                if (boss != null && boss.runnerEnemy.attackableTransform.activeSelf) phone.Execute("tap " + Lanes[HeroLane]); // the boss, when open
                phone.Execute("wait 0.1");
            }
        }

        [Fact]
        public void TheHeroRunsTheRouteTurnsScoresAndTheNextAreaLoads()
        {
            Phone phone = Run();
            string shown = phone.Execute("show");
            Assert.StartsWith("scenes: Additive Load System Chapter 1, Area 1, DontDestroyOnLoad\n", shown);
            Assert.Contains("Alert: Catacombs", shown); // the area's name
            // An area whose ambience leaves a slot unset: the other goes onto the hero, and back to the area at its end.
            TileAmbience ambience = Hero.tileCanvas.GetTileSet().tileAmbience;
            ambience.ambiencePlayer = null;
            ambience.UseAmbience();
            Assert.Equal(Hero.transform, ambience.ambienceMainCharacter.transform.parent);
            Vector3 start = Hero.transform.position;
            var headings = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < 40; i++)
            {
                phone.Execute("wait 0.5");
                headings.Add(Mathf.RoundToInt(Hero.transform.eulerAngles.y) % 360);
            }
            Assert.True(Vector3.Distance(start, Hero.transform.position) > 100);
            Assert.Contains(headings, h => h % 90 == 0 && h != 0); // turned onto another straight
            Assert.True(Score.distanceCount > 100 && Score.currentScore > Score.distanceCount);
            Assert.Contains("Score: " + Score.GetScore(true), phone.Execute("show"));

            // The boss comes; its death ends the area: the next one loads and the route goes on in it.
            Assert.True(WaitFor(phone, () => Hero.IsBossBattle(), 30));
            Collect(phone, 40, () => !Hero.IsBossBattle()); // its slashes meet the boss when it opens up
            Assert.Equal(1, Score.bossCount);
            Assert.True(WaitFor(phone, () => Hero.hudSystem.alertHud.text == "Encampment", 10));
            phone.Execute("wait 5");
            Assert.StartsWith("scenes: Additive Load System Chapter 1, Area 1, Area 2, DontDestroyOnLoad\n", phone.Execute("show"));
            Assert.All(UnityEngine.Object.FindObjectsOfType<TileLoop>(), t => Assert.Equal("Area 2", t.gameObject.scene.name));
            Assert.Equal(ambience.transform, ambience.ambienceMainCharacter.transform.parent);
        }

        [Fact]
        public void TapsAndSwipesChangeLaneJumpSlideAndSlash()
        {
            Phone phone = Run();
            phone.Execute("tap Lane Left");
            Assert.True(NinjaGuiNewButtons.justSlashed && !NinjaGuiNewButtons.swiped && NinjaGuiNewButtons.holdTime < 0.1f);
            phone.Execute("wait 0.3");
            Assert.Equal(-4f, Hero.playerModel.transform.localPosition.x, 1);
            phone.Execute("swipe right");
            Assert.True(NinjaGuiNewButtons.swiped && Hero.swipeSlash);
            phone.Execute("swipe right");
            phone.Execute("wait 0.3");
            Assert.Equal(4f, Hero.playerModel.transform.localPosition.x, 1);
            phone.Execute("swipe up");
            Assert.Equal(PlatformState.Jump, Hero.platformState);
            phone.Execute("wait 1");
            Assert.Equal(PlatformState.None, Hero.platformState);
            phone.Execute("swipe down");
            Assert.Equal(PlatformState.Slide, Hero.platformState);
            Assert.Equal((1, 1), (Score.jumpCount, Score.slideCount));

            // A tap on an enemy's lane takes the hero there and slashes it.
            Assert.True(WaitFor(phone, () => Ahead<RunnerEnemy>(4, 12, e => !e.isDying) != null, 20));
            int kills = Score.killCount; // the first tap's shuriken may have met one far ahead in its lane
            phone.Execute("tap " + Lanes[Lane(Local(Ahead<RunnerEnemy>(4, 12, e => !e.isDying)))]);
            Assert.Equal(kills + 1, Score.killCount);
            Assert.Contains("Combo Text: 2X", phone.Execute("show"));

            // An enemy of two lives is only stunned by the first slash.
            Assert.True(WaitFor(phone, () => Ahead<RunnerEnemy>(8, 12, e => !e.isDying) != null, 20));
            RunnerEnemy tough = Ahead<RunnerEnemy>(8, 12, e => !e.isDying);
            tough.life = 2;
            tough.RestartVariables(); // as a pooled enemy is readied
            phone.Execute("tap " + Lanes[Lane(Local(tough))]);
            Assert.Equal((kills + 1, false), (Score.killCount, tough.isDying));
        }

        [Fact]
        public void WavesAndPickupsLandOnTheRouteThroughItsTurns()
        {
            Phone phone = Run();
            var headings = new System.Collections.Generic.HashSet<int>();
            var placed = new System.Collections.Generic.HashSet<Vector3>();
            for (int i = 0; i < 300; i++)
            {
                phone.Execute("wait 0.1");
                headings.Add(Mathf.RoundToInt(Hero.transform.eulerAngles.y) % 360);
                // The laid tiles' route: the segments between each active tile's pivots.
                var segments = UnityEngine.Object.FindObjectsOfType<TileLoop>().SelectMany(t => t.tilePivot.pivots.Zip(t.tilePivot.pivots.Skip(1), (a, b) => (a.position, b.position))).ToArray();
                // Each spawn (its placed folder) once, far ahead; not rubies: an enemy's loot is rubies, dropped around it.
                foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c is PlatformObjectStatic || c is CollectableBuffObject
                    || c is CollectableObject o && o.collectableType != CollectableType.Ruby || c is RunnerEnemy e && !e.isDying && !e.enemyIsBoss))
                {
                    if (Local(c).z < 20 || !placed.Add(c.transform.root.position)) continue;
                    float off = segments.Min(s => OffSegment(c.transform.root.position, s.Item1, s.Item2));
                    Assert.True(off < RunnerHero.laneWidth + 1, c.name + " is " + off + " off the route");
                }
            }
            Assert.True(headings.Count > 1 && placed.Count > 30);
        }

        static float OffSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            p.y = a.y = b.y = 0;
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude < 1e-6f ? 0 : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
            return Vector3.Distance(p, a + ab * t);
        }

        [Theory]
        [InlineData(CharacterSkill.Shuriken, true, false, false)]
        [InlineData(CharacterSkill.HorizontalSlash, false, true, false)]
        [InlineData(CharacterSkill.Counter, false, false, true)]
        public void TheDojosSkillDecidesWhatATapReaches(CharacterSkill skill, bool far, bool otherLane, bool late)
        {
            Phone phone = TitleTests.Title("\"TimesAppOpened\":\"i:1\",\"SettingsGodMode\":\"i:1\"");
            TitleTests.Run(phone, "tap Category Dojo", "wait 1", "tap Skill " + skill, "tap Stage Encampment", "tap Skill " + skill, "wait 1");
            // A tap on the hero's lane with an enemy in it only far ahead, with one in reach only in another lane, with
            // one in the lane about to slash (its attack prepared): whether it kills.
            var reached = new bool?[3];
            for (float t = 0; t < 90 && reached.Contains(null); t += 0.05f)
            {
                RunnerEnemy[] live = UnityEngine.Object.FindObjectsOfType<RunnerEnemy>().Where(e => !e.isDying && !e.enemyIsBoss && Local(e).z > -2).ToArray();
                RunnerEnemy[] mine = live.Where(e => Lane(Local(e)) == HeroLane).ToArray(), others = live.Except(mine).Where(e => Local(e).z < 15).ToArray();
                int probe = Hero.isSkillUsed() || others.Length > 1 || mine.Length > 1 ? -1
                    : mine.Length == 1 && others.Length == 0 && Local(mine[0]).z > 20 && Local(mine[0]).z < 60 ? 0
                    : mine.Length == 0 && others.Length == 1 && Local(others[0]).z > 3 ? 1
                    : mine.Length == 1 && others.Length == 0 && mine[0].attackPrepareDistanceCurrent == 0 ? 2 : -1;
                if (probe < 0 || reached[probe] != null)
                {
                    phone.Execute("wait 0.05");
                    continue;
                }
                int kills = Score.killCount;
                phone.Execute("tap " + Lanes[HeroLane]);
                Shuriken thrown = probe == 0 ? UnityEngine.Object.FindObjectOfType<Shuriken>() : null;
                if (thrown != null) // its first frame's step: 400 * 0.4 units a second
                {
                    Vector3 from = thrown.transform.position;
                    phone.Execute("wait 0.0167");
                    Assert.Equal(160f, Vector3.Distance(from, thrown.transform.position) / Time.deltaTime, 0);
                }
                phone.Execute("wait 1"); // a shuriken's flight
                reached[probe] = Score.killCount > kills;
            }
            Assert.Equal(new bool?[] { far, otherLane, late }, reached);
        }

        [Fact]
        public void EnemiesAndTrapsComeWithWarningsAndKill()
        {
            Phone phone = Run(false);
            Assert.True(WaitFor(phone, () => Ahead<RunnerEnemy>(20, 90) != null, 5)); // a wave ahead
            phone.Execute("wait 0.1");
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AlertBalloon>(), b => b.transform.parent == Ahead<RunnerEnemy>(20, 90).transform);
            Assert.True(WaitFor(phone, () => Hero.isDying, 30));
            Assert.Contains(TipDatabase.nextTip, new[] { PlayerDeath.Mook, PlayerDeath.TrapJump, PlayerDeath.TrapSlide, PlayerDeath.TrapStatic, PlayerDeath.Pitfall });
        }

        [Fact]
        public void PickupsAreCollectedBuffsRunAndTheSkillFires()
        {
            Phone phone = Run(buffLevel: 2);
            FieldInfoKeys();
            Collect(phone, 40, () => Score.powerups > 0);
            Assert.True(Hero.currentBuff.isTime && Hero.currentBuff.useLeft > 13.8f && Hero.currentBuff.useLeft <= 14f); // 10 s + 2 a level
            Assert.Contains("Buff Level: lvl.3", phone.Execute("show"));
            Collect(phone, 60, () => Hero.CanUseSkill());
            Assert.True(Score.collectableCount >= 10); // rubies charge the skill
            phone.Execute("tap Use Skill");
            Assert.Equal((BuffSkills.BulletTime, 1, 0.5f), (Hero.currentBuff.skill, Score.activeSkillUse, Time.timeScale));
            Assert.Contains("Banner Subtitle: Character Skill", phone.Execute("show"));
            Collect(phone, 80, () => Score.sakuraCount > 0 && Keys() > 0 && Hero.slotMachineFound && Score.powerups > 0);
            Assert.True(Score.sakuraCount > 0 && Keys() > 0 && Hero.slotMachineFound && Score.powerups > 0);
        }

        [Fact]
        public void TheHudShowsScoreComboLeaderStarsBuffsAndMilestones()
        {
            Phone phone = Run(level: 10);
            string milestone = null;
            bool laneAlert = false, buffShown = false;
            for (float t = 0; t < 90 && !(laneAlert && buffShown && milestone != null); t += 0.1f)
            {
                Collect(phone, 0.1f, () => false);
                RunnerEnemy enemy = Ahead<RunnerEnemy>(4, 12, e => !e.isDying);
                if (enemy != null) phone.Execute("tap " + Lanes[Lane(Local(enemy))]);
                if (Hero.hudSystem.alertHud.text.Contains("1,000")) milestone = phone.Execute("show");
                laneAlert |= Hero.hudSystem.movementGridsAlert.Any(a => a.gameObject.activeSelf);
                buffShown |= Hero.isSkillUsable(Hero.currentBuff.skill) && phone.Execute("show").Contains("Buff Level: lvl.1");
            }
            Assert.Contains("Alert: <size=40>score reached</size>\\n<color=#ffff00>1,000</color>", milestone);
            Assert.True(laneAlert, "lane alert");
            Assert.True(buffShown, "buff");
            string shown = phone.Execute("show");
            Assert.Contains("Level Multiplier: 2X", shown);
            Assert.Contains("Score: " + Score.GetScore(true), shown);
            int gap = int.Parse(shown.Split('\n').First(l => l.StartsWith("Leader: ")).Substring(8), System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
            // What is left to the next leader; past the last one, the run's own score.
            Assert.True(new[] { 3000, 8000, 20000 }.Any(l => Math.Abs(l - gap - Score.currentScore) < 10) || Math.Abs(gap - Score.currentScore) < 10);
            Assert.True(Hero.hudSystem.missionSliders[0].progress > 0);
            Assert.Contains("Sakura: " + Score.sakuraCount, shown);
        }

        [Fact]
        public void PauseShowsTheMissionsAndResumeCountsDown()
        {
            Phone phone = Run();
            phone.Execute("tap Pause");
            Vector3 at = Hero.transform.position;
            phone.Execute("wait 1");
            string shown = phone.Execute("show");
            Assert.Equal((0f, at), (Time.timeScale, Hero.transform.position));
            Assert.Contains("Missions Title: Mission 1", shown);
            Assert.Contains("Mission 2: Run <color=#ff0000>", shown); // the three missions, with what is left
            Assert.DoesNotContain("Score:", shown); // the HUD is put away
            phone.Execute("tap Resume");
            phone.Execute("wait 3.5");
            Assert.True(Hero.hudSystem.IsPaused());
            phone.Execute("wait 0.6");
            Assert.False(Hero.hudSystem.IsPaused());
            phone.Execute("wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.NotEqual(at, Hero.transform.position);
            phone.Execute("key Escape"); // the back key pauses too (and asks about leaving)
            Assert.True(Hero.hudSystem.IsPaused());
            Assert.Contains("Header: ExitGame", phone.Execute("show"));
        }

        [Fact]
        public void ADeathStopsTheRunKeepsTheCauseAndOpensTheReviveScreen()
        {
            Phone phone = Run(false);
            Assert.True(WaitFor(phone, () => Hero.isDying, 30));
            PlayerDeath cause = TipDatabase.nextTip;
            Vector3 at = Hero.transform.position;
            Assert.NotEqual(PlayerDeath.None, cause);
            Assert.False(Hero.gameOverHud.activeSelf);
            phone.Execute("wait 1.1");
            string shown = phone.Execute("show");
            Assert.Equal(at, Hero.transform.position);
            Assert.Contains("Death: Death by " + (cause == PlayerDeath.Mook ? "an Enemy" : cause == PlayerDeath.Pitfall ? "a Pit" : "a Trap"), shown);
            Assert.Contains("Revive Info: REVIVE", shown);
            Assert.Contains("Revive Price: 5", shown);
            Assert.Contains("Tip Text: Tip: " + cause, shown); // the cause's own tips
            Assert.Equal(PlayerDeath.None, TipDatabase.nextTip); // the tip was shown
        }

        [Fact]
        public void TrapsMetInTheirStateAndSlashedEnemiesAreSurvived()
        {
            Phone phone = Run(false);
            var passed = new System.Collections.Generic.HashSet<PlatformState>();
            PlatformObjectStatic smashed = null;
            for (float t = 0; t < 60 && (passed.Count < 2 || smashed == null); t += 0.05f)
            {
                PlatformObjectStatic trap = Ahead<PlatformObjectStatic>(3, 7, p => Lane(Local(p)) == HeroLane && !p.crate);
                PlatformObjectStatic crate = Ahead<PlatformObjectStatic>(3, 20, p => p.crate);
                RunnerEnemy enemy = Ahead<RunnerEnemy>(3, 10, e => !e.isDying);
                if (trap != null && Hero.platformState == PlatformState.None)
                {
                    phone.Execute(trap.platformState == PlatformState.Jump ? "swipe up" : "swipe down");
                    passed.Add(trap.platformState);
                }
                else if (enemy != null) phone.Execute("tap " + Lanes[Lane(Local(enemy))]);
                else if (crate != null && Lane(Local(crate)) != HeroLane && Local(crate).z > 12) phone.Execute("tap " + Lanes[Lane(Local(crate))]);
                else if (crate != null && Lane(Local(crate)) == HeroLane && Local(crate).z < 5)
                {
                    phone.Execute("tap " + Lanes[HeroLane]); // a slash as it comes
                    phone.Execute("wait 0.3");
                    Assert.False((smashed = crate).gameObject.activeSelf);
                }
                else phone.Execute("wait 0.05");
                Assert.False(Hero.isDying);
            }
            Assert.True(passed.Count == 2 && smashed != null);
        }

        [Fact]
        public void AQueuedTurnWithNoTurnToGiveFallsBackToAnyStraightTheFirstToo()
        {
            Phone phone = Run();
            Hero.ChangeCamera(CameraState.Backward); // as an enemy that turns the camera does: no turn tiles then
            var picked = new System.Collections.Generic.HashSet<string>();
            string[] before = UnityEngine.Object.FindObjectsOfType<TileLoop>().Select(t => t.name).ToArray();
            for (int i = 0; i < 400 && !picked.Contains("Straight 1"); i++)
            {
                Hero.tileCanvas.QueueTurnTile(); // as the tutorial's drift does, before each new tile
                phone.Execute("wait 0.05");
                string[] now = UnityEngine.Object.FindObjectsOfType<TileLoop>().Select(t => t.name).ToArray();
                picked.UnionWith(now.Except(before));
                before = now;
            }
            Assert.Contains("Straight 1", picked);
            Assert.DoesNotContain(picked, n => n.StartsWith("Turn"));
        }

        static System.Reflection.FieldInfo s_Keys;
        static void FieldInfoKeys() { s_Keys = typeof(ScoreTable).GetField("keysAddCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance); }
        static int Keys() { return (int)s_Keys.GetValue(Score); }
    }
}
