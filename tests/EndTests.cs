// After the run: the revive screen, the slot machine, the end screens (EndScreenMission in the chapters,
// EndScreen with the three missions in the first play), their buttons, sharing and analytics.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Tests.RunTests;

namespace Tests
{
    /// <summary>
    /// Most tests drive one phone through a run to its death and past it, then check the text from
    /// show, the saved PlayerPrefs, static state on the hero and in analytics, and the console
    /// captured by Output.
    /// </summary>
    public class EndTests
    {
        /// <summary>
        /// Read from RunnerHero.current on every use, so after a replay, a next mission or a new
        /// phone it gives whichever hero is current then.
        /// </summary>
        static RunnerHero Hero { get { return RunnerHero.current; } }

        /// <summary>
        /// Looked up through Hero at each call, so a value read after Replay belongs to the new
        /// run, not the finished one.
        /// </summary>
        static ScoreTable Score { get { return Hero.hudSystem.currentScore; } }

        /// <summary>
        /// FindObjectOfType gives null when no active object of the type exists; the tests use that
        /// null to tell whether a screen such as EndScreenMission is up yet.
        /// </summary>
        static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        /// <summary>A mission (else the first) started from the title (as its Play button does), after waiting there (ads come after 10 s).</summary>
        static Phone Run(string saves = "", float atTitle = 0, int mission = 1)
        {
            // TimesAppOpened is set to 1 so the launch is not a first play; the caller's saves are
            // joined on with a comma only when there are any.
            Phone phone = TitleTests.Title("\"TimesAppOpened\":\"i:1\"" + (saves == "" ? "" : "," + saves));
            phone.Execute("wait " + atTitle);
            // The mission is looked up by id in the full list: 1 by default, 134 in one test.
            MissionPlay.LoadMission(MissionFullList.GetMission(mission));
            // The half-second wait gives the load time before the caller reads Hero or Score.
            phone.Execute("wait 0.5");
            return phone;
        }

        /// <summary>The first play (a launch without TimesAppOpened): its welcome closed, then a death (as an enemy's hit).</summary>
        static Phone FirstPlayDeath(string data, Action during)
        {
            // Installed boots on the given folder, so a test can seed PlayerPrefs.json beforehand
            // or launch again on the same saves.
            Phone phone = IntroTests.Installed(data);
            // The six seconds pass before OK is tapped, and three more let the run get going
            // before the caller's action.
            phone.Execute("wait 6");
            phone.Execute("tap OK");
            phone.Execute("wait 3");
            // The action runs mid-run and before the death, so its kills, pickups or replaced
            // currentMission count toward this run's missions.
            during();
            // Forced with the Mook cause, which the end screen shows as "Death by an Enemy".
            Hero.KillMe(PlayerDeath.Mook);
            phone.Execute("wait 1.1");
            return phone;
        }

        /// <summary>Runs into the route's traps until the revive screen is up.</summary>
        static string Die(Phone phone)
        {
            // No steering is done here, so the death depends on the route; the assertion fails the
            // test if WaitFor gives up (its limit passed as 40) before isDying turns true.
            Assert.True(WaitFor(phone, () => Hero.isDying, 40));
            // isDying is true before the revive screen is drawn, so the extra 1.1 s is needed
            // before show lists Revive Info or Revive Price.
            phone.Execute("wait 1.1");
            return phone.Execute("show");
        }

        /// <summary>Dies, skips the revive, and waits out the details: the results and the buttons show.</summary>
        static string End(Phone phone)
        {
            Die(phone);
            // Skip declines the revive at once instead of waiting for the countdown to run out.
            phone.Execute("tap Skip");
            // After one second the results already show counts such as Beaten, but the best and
            // the buttons need the full six.
            phone.Execute("wait 6");
            return phone.Execute("show");
        }

        [Fact]
        public void ARevivesByAnAdThenForSakuraAtARisingPriceThenTooLittleSakuraOpensThePopup()
        {
            // Output swaps Console.Out for the block, so the logged ad lines can be checked;
            // disposing it puts the earlier writer back.
            using (var output = new Output())
            {
                // Going by the checks below, Money(0, 8) saves no rubies and 8 sakura; the ten
                // seconds at the title make the ad revive available.
                Phone phone = Run(TitleTests.Money(0, 8), 10);
                // These three are counted in the run's sakuraCount, which a sakura revive spends
                // before the saved total.
                for (int i = 0; i < 3; i++) Hero.hudSystem.AddCollectable(CollectableType.MemoryFragment); // sakura pickups
                // The first revive of the run is offered for an ad, not sakura.
                Assert.Contains("Revive Info: WATCH AN AD FOR A FREE REVIVE", Die(phone));
                phone.Execute("tap Revive");
                phone.Execute("wait 1"); // the reward is taken once the countdown shows
                Assert.False(Hero.isDying);
                Assert.Contains("[Ads] Show rewardedVideoRevive: finished", output.Text);

                // With the ad revive used, the next one costs sakura, 10 here, rising to 20 for
                // the one after.
                Assert.Contains("Revive Price: 10", Die(phone));
                phone.Execute("tap Revive"); // 3 from the run, 7 of the 8 saved
                // Worked: 10 = 3 + 7, so the run's count drops to 0 and the overall one to 8 - 7 =
                // 1; revive is 2 because the ad revive counts too.
                Assert.Equal((false, 0, 1, 2), (Hero.isDying, Score.sakuraCount, ScoreTable.GetOverallScore().sakuraCount, Score.revive));
                // The spent sakura are saved at once, not only when the run ends.
                Assert.Equal(1, PlayerPrefs.GetInt("sakuraCountOverall"));
                // Analytics counts the ad revive and the sakura revive alike.
                Assert.Equal(2, AnalyticsSystem.currentGamePlay.NumberOfRevives);

                Assert.Contains("Revive Price: 20", Die(phone));
                phone.Execute("tap Revive");
                // With 1 sakura against a price of 20 the revive is refused: the hero stays dying
                // and the NoSakura popup opens.
                Assert.True(Hero.isDying && PopupManager.Instance.NoSakura.IsOpen());
                phone.Execute("tap NoSakura Close");
                phone.Execute("wait 5"); // the countdown runs out: no token, so the end screen
                Assert.True(Hero.endScreenWindowActive && Find<EndScreenMission>() != null);
            }
        }

        [Fact]
        public void AnAdClosedBeforeItsEndRevivesNotAndTheCountdownRunsOut()
        {
            // Ten seconds at the title, as in the first test, so the revive is offered for an ad.
            Phone phone = Run("", 10);
            Assert.Contains("Revive Info: WATCH AN AD FOR A FREE REVIVE", Die(phone));
            phone.Execute("tap Revive");
            // reviveAdsRequest is a private field of GameOverHud, so it is read by reflection from
            // the hud in the scene; if the name no longer matches, GetField returns null and the
            // GetValue call throws.
            var ad = (AdsRequest)typeof(GameOverHud).GetField("reviveAdsRequest", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<GameOverHud>());
            ad.shouldReward = false; // as an ad closed before its end leaves it
            // With shouldReward false nothing is granted when the ad closes, so after five seconds
            // the hero is still dying and the end screen is open.
            phone.Execute("wait 5");
            Assert.True(Hero.isDying && Hero.endScreenWindowActive);
        }

        [Fact]
        public void ARunPlayedAfterLeavingOneWithLiveEnemiesRevives()
        {
            Phone phone = IntroTests.Returning(TitleTests.Money(0, 100)); // its run, left from its pause once its enemies are out
            // Pause, Quit and Quick Play leave the first run and start another, which must still
            // revive.
            TitleTests.Run(phone, "wait 2", "tap Pause", "tap Quit", "wait 1", "tap Quick Play");
            Die(phone);
            phone.Execute("tap Revive");
            // The 95 means 5 of the 100 saved sakura paid for this revive, after which the hero is
            // invincible.
            Assert.Equal((false, true, 95), (Hero.isDying, Hero.isInvincible(), ScoreTable.GetOverallScore().sakuraCount));
        }

        [Fact]
        public void TheSlotMachineSpinsForARunWithTheTokenAndItsRewardGoesToTheNextRun()
        {
            Phone phone = Run();
            Hero.hudSystem.AddCollectable(CollectableType.SlotMachine); // the token's pickup
            Die(phone);
            // With the token picked up, skipping the revive leads to the slot machine first: 1.2 s
            // later the reel asks for a tap and no EndScreenMission exists yet.
            phone.Execute("tap Skip");
            phone.Execute("wait 1.2");
            Assert.Contains("Reward: TAP!", phone.Execute("show"));
            Assert.Null(Find<EndScreenMission>());
            phone.Execute("tap Bonus Screen"); // stops the reel
            phone.Execute("wait 4");
            // The prize is read from the reel sprite's name: RandomCharacter maps to no bonus but
            // sets randomCharacter, and any other name must equal a SlotMachineRewardType member
            // or Enum.Parse throws.
            string won = Hero.slotMachine.spriteRenderer.sprite.name;
            var bonus = won == "RandomCharacter" ? SlotMachineRewardType.None : (SlotMachineRewardType)Enum.Parse(typeof(SlotMachineRewardType), won);
            // The prize is held in the static NextSlotMachineBonus instead of being applied to the
            // finished run.
            Assert.Equal(bonus, RunnerHero.NextSlotMachineBonus);
            Assert.Equal(won == "RandomCharacter", MainCharacterModel.randomCharacter);
            // A second tap closes the bonus screen, and only then does the mission end screen
            // appear.
            phone.Execute("tap Bonus Screen");
            Assert.NotNull(Find<EndScreenMission>());

            phone.Execute("wait 6");
            phone.Execute("tap Replay");
            phone.Execute("wait 1");
            // Replay moves the pending prize into the new hero's slotMachineBonus and clears both
            // pending values.
            Assert.Equal((bonus, SlotMachineRewardType.None, false), (Hero.slotMachineBonus, RunnerHero.NextSlotMachineBonus, MainCharacterModel.randomCharacter));
        }

        [Fact]
        public void TheEndScreenShowsAndSavesTheRunAddsExperienceSavesStarsDoublesRubiesAndUnlocksAllStars()
        {
            using (var output = new Output())
            {
                // Going by the checks, Money(6000, 0) is 6000 rubies and no sakura; XP starts at
                // 90, and a saved high score of 10 is low enough to be beaten.
                Phone phone = Run(TitleTests.Money(6000, 0) + ",\"Level XP\":\"i:90\",\"HighScore\":\"i:10\"", 10);
                for (int i = 0; i < 10; i++) Hero.EnemyKilled(0, i == 0, PlayerDeath.Mook); // ten kills, one by a shuriken
                Die(phone);
                phone.Execute("tap Skip");
                phone.Execute("wait 1");
                // One second into the details the kill count is already on screen.
                Assert.Contains("Beaten: 10", phone.Execute("show"));
                phone.Execute("wait 5");
                // Score and rubies are read from the finished run, so the expectations follow
                // whatever the route earned.
                int score = (int)Score.currentScore, rubies = Score.collectableCount;
                string shown = phone.Execute("show");
                // "n0" adds group separators, matching the screen's format, as in the map's
                // "1,000".
                Assert.Contains("Best: New Best: " + score.ToString("n0"), shown);
                Assert.True(PopupManager.Instance.NewHighscore.IsOpen());
                // The high score, the ten kills and the rubies added to the 6000 are saved before
                // any popup is closed.
                Assert.Equal((score, 10, 6000 + rubies), (PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("killCount"), PlayerPrefs.GetInt("collectableCountOverall")));
                Assert.Contains("[PlayGames] ReportScore LEADERBOARD_ID_SCORE " + score, output.Text);
                Assert.Equal(2, MissionChecker.GetMissionStars(1)); // 10 of 5/10/15 kills
                // Two stars on mission 1 are enough to unlock mission 2.
                Assert.True(MissionChecker.IsMissionUnlocked(2));

                phone.Execute("tap NewHighscore Close"); // the level bar waits for the popups
                phone.Execute("wait 4");
                Assert.Equal(1, PlayerPrefs.GetInt("Level")); // 90 + (10 - 1) * 8: level 2 with 62 (less a rounding)
                // The range allows for the rounding; the stored Level is one below the one shown,
                // so 1 shows as "Level 2".
                Assert.InRange(PlayerPrefs.GetInt("Level XP"), 61, 62);
                Assert.Contains("Level: Level 2", phone.Execute("show"));
                Assert.True(PopupManager.Instance.LeveledUpFirstTime.IsOpen() && Hero.endScreenWindow.levelUpParticle.activeSelf);
                phone.Execute("tap LeveledUpFirstTime Close");

                // Double Rubies adds the run's rubies again through a rewarded ad: 6000 + 2 ×
                // rubies.
                phone.Execute("tap Double Rubies");
                Assert.Equal(6000 + 2 * rubies, PlayerPrefs.GetInt("collectableCountOverall"));
                Assert.Contains("[Ads] Show rewardedVideoDoubleRubies: finished", output.Text);
                phone.Execute("tap Unlock All Stars");
                phone.Execute("tap UnlockMission OK");
                // Unlock All Stars costs 5000 rubies, the price the map shows: 6000 + 2 × rubies −
                // 5000 = 1000 + 2 × rubies, and mission 1 goes to three stars.
                Assert.Equal((3, 1000 + 2 * rubies), (MissionChecker.GetMissionStars(1), PlayerPrefs.GetInt("collectableCountOverall")));
            }
        }

        [Fact]
        public void StarsOnTheSecondToLastMissionUnlockTheLastAndTheEndScreenOffersIt()
        {
            // Missions 1 to 133 are saved at three stars and 134 at -1, the value the map test
            // reads for a mission without stars.
            string saves = string.Join(",", Enumerable.Range(1, 134).Select(i => "\"Star Mission " + i + "\":\"f:" + (i == 134 ? -1 : 3) + "\""));
            Phone phone = Run(saves, 0, 134); // a shuriken mission: 18 for its first star
            // Eighteen kills with the shuriken flag set, exactly the first star's count.
            for (int i = 0; i < 18; i++) Hero.EnemyKilled(0, true, PlayerDeath.Mook);
            string shown = End(phone);
            // One star on mission 134 is enough to unlock 135.
            Assert.Equal((1, true), (MissionChecker.GetMissionStars(134), MissionChecker.IsMissionUnlocked(135)));
            Assert.Contains("Header: MissionUnlocked", shown); // every mission unlocked: the newest is next
        }

        [Fact]
        public void UnlockingAllStarsBeforeTheRecordsAreSavedStillSavesAndReportsTheRun()
        {
            using (var output = new Output())
            {
                // No wait at the title, and a high score of 10 for the run to beat.
                Phone phone = Run(TitleTests.Money(6000, 0) + ",\"HighScore\":\"i:10\"");
                Die(phone);
                phone.Execute("tap Skip");
                // A held touch skips the details; the stars are bought before the results' records are saved.
                foreach (string c in new[] { "touch 360 640", "wait 1.2", "release", "tap Unlock All Stars", "tap UnlockMission OK", "wait 1" })
                    phone.Execute(c);
                // The stars bought mid-details and the run's high score are both saved, though the
                // stars came first.
                Assert.Equal((3, (int)Score.currentScore), (MissionChecker.GetMissionStars(1), PlayerPrefs.GetInt("HighScore")));
                Assert.Contains("[PlayGames] ReportScore LEADERBOARD_ID_SCORE " + (int)Score.currentScore, output.Text);
            }
        }

        [Fact]
        public void TheFirstPlaysEndScreenAdvancesTheThreeMissionsKeepsThemAndRenewsThemWhenAllAreDone()
        {
            // Seeds two of the first preset's counters one short of the 500 and 50 they reach on
            // the second launch.
            string data = Fresh.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"Mission0-1\":\"i:499\",\"Mission0-2\":\"i:48\"}");
            // One kill moves Mission0-2 from 48 to 49.
            Phone phone = FirstPlayDeath(data, () => Hero.EnemyKilled(0, false, PlayerDeath.Mook));
            Assert.Contains("Death: Death by an Enemy", phone.Execute("show"));
            phone.Execute("tap Skip");
            phone.Execute("wait 3");
            string shown = phone.Execute("show");
            Assert.Contains("Mission 1: Finish Tutorial", shown);
            // The red figure is what is left: one more kill.
            Assert.Contains("Mission 3: Beat <color=#ff0000>1</color> Enemies", shown);
            // Worked: Finish Tutorial is saved as 1, and the other two each rose by one, 499 to
            // 500 and 48 to 49.
            Assert.Equal((1, 500, 49), (PlayerPrefs.GetInt("Mission0-0"), PlayerPrefs.GetInt("Mission0-1"), PlayerPrefs.GetInt("Mission0-2")));
            // quit ends this launch; the next FirstPlayDeath resets the statics and boots again on
            // the same folder, so only the saves carry over.
            phone.Execute("quit");

            // The second kill takes Mission0-2 to 50, completing all three.
            phone = FirstPlayDeath(data, () => Hero.EnemyKilled(0, false, PlayerDeath.Mook));
            phone.Execute("tap Skip");
            phone.Execute("wait 2");
            Assert.Contains("Reward: 100 Rubies", phone.Execute("show")); // all three done
            // A touch and release near the corner dismisses the reward.
            phone.Execute("touch 10 10");
            phone.Execute("release");
            phone.Execute("wait 2");
            shown = phone.Execute("show");
            Assert.Contains("Mission 1: Collect <color=#ff0000>200</color> Rubies", shown); // the next preset
            // MissionLevel moves to the next preset, the old preset's counter stays at 50, and the
            // 100-ruby reward is added to the total.
            Assert.Equal((1, 50, 100), (PlayerPrefs.GetInt("MissionLevel"), PlayerPrefs.GetInt("Mission0-2"), PlayerPrefs.GetInt("collectableCountOverall")));
        }

        [Fact]
        public void MissionsLeftDoneRenewWhenTheEndScreenOpensAndTheNextOnesDoneInTheSameRunRenewToo()
        {
            string data = Fresh.NewDataFolder();
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"Mission0-0\":\"i:1\",\"Mission0-1\":\"i:500\",\"Mission0-2\":\"i:50\"," +
                "\"Mission1-0\":\"i:199\",\"Mission1-1\":\"i:1\",\"Mission1-2\":\"i:10\"}"); // the first preset done, the next one a ruby short
            // The one ruby picked up here is what completes the next preset during this same run.
            Phone phone = FirstPlayDeath(data, () => Hero.hudSystem.AddCollectable(CollectableType.Ruby));
            phone.Execute("tap Skip");
            phone.Execute("wait 2");
            // The 100 is for the preset already done when the end screen opened; the 300 after it
            // is for the preset this run completed.
            Assert.Contains("Reward: 100 Rubies", phone.Execute("show"));
            TitleTests.Run(phone, "touch 10 10", "release", "wait 2");
            Assert.Contains("Reward: 300 Rubies", phone.Execute("show"));
            TitleTests.Run(phone, "touch 10 10", "release", "wait 2");
            // Two rewards, two renewals: MissionLevel goes from its default 0 to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("MissionLevel"));
        }

        [Fact]
        public void TheFirstPlaysEndScreenKeepsAnUpgradeMissionAtTheBuffsLevelAndItsReplayIsNoReplay()
        {
            string data = Fresh.NewDataFolder();
            // The magnet buff is saved at level 1 before the launch.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"BUFF_Magnet\":\"i:1\"}");
            // currentMission is replaced mid-run, so the end screen shows these three missions
            // instead of a preset's.
            Phone phone = FirstPlayDeath(data, () => MissionDetail.currentMission = new[] { new MissionDetail(MissionType.Upgrade, MissionType_Secondary.BuffMagnet, 1, 3, true),
                new MissionDetail(MissionType.Jump, 0, 0, 10, true), new MissionDetail(MissionType.Slide, 0, 0, 10, true) }); // no preset has it
            phone.Execute("tap Skip");
            phone.Execute("wait 3");
            Assert.Contains("Mission 1 Progress: 33%", phone.Execute("show")); // level 1 of 3, not upgraded since
            // currentValue holds the buff's level itself, not a count from this run.
            Assert.Equal(1, MissionDetail.GetMission(0).currentValue);

            phone.Execute("tap Replay");
            phone.Execute("wait 1");
            Assert.False(AnalyticsSystem.currentGamePlay.IsMissionReplay); // mission 1 holds no stars yet
        }

        [Fact]
        public void AfterTheLastPresetTheMissionsShowAsDone()
        {
            string data = Fresh.NewDataFolder();
            // MissionLevel 8 is past the last preset.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"MissionLevel\":\"i:8\"}");
            Phone phone = FirstPlayDeath(data, () => { });
            phone.Execute("tap Skip");
            phone.Execute("wait 2");
            string shown = phone.Execute("show");
            Assert.Contains("Missions Done: ALL MISSIONS DONE", shown);
            // Once all are done, no mission lines are listed.
            Assert.DoesNotContain("Mission 1:", shown);
        }

        [Fact]
        public void TheButtonsPlayTheNextMissionReplayItAndGoBackToTheMenu()
        {
            // Three stars on mission 1, so mission 2 is unlocked for Next Mission.
            Phone phone = Run("\"Star Mission 1\":\"f:3\"");
            End(phone);
            phone.Execute("tap Next Mission");
            // The transition is showing right after the tap and has gone a second later, when
            // mission 2 has loaded.
            Assert.True(IntroAPI.Instance.transitionAnimation.gameObject.activeSelf);
            phone.Execute("wait 1");
            Assert.Equal(2, Hero.GetMission().missionId);
            Assert.False(IntroAPI.Instance.transitionAnimation.gameObject.activeSelf);
            End(phone);
            phone.Execute("tap Replay");
            phone.Execute("wait 1");
            // Replay keeps mission 2 and starts a run in which the hero is alive.
            Assert.Equal((2, false), (Hero.GetMission().missionId, Hero.isDying));
            End(phone);
            phone.Execute("tap Menu");
            phone.Execute("wait 1");
            Assert.StartsWith("scenes: Title Screen", phone.Execute("show"));

            // A run started straight from the title can also return there through Pause and Quit,
            // without the end screen.
            MissionPlay.LoadMission(MissionFullList.GetMission(1));
            phone.Execute("wait 0.5");
            phone.Execute("tap Pause");
            phone.Execute("tap Quit");
            phone.Execute("wait 0.5");
            Assert.StartsWith("scenes: Title Screen", phone.Execute("show"));
        }

        [Fact]
        public void ShareWritesTheScreenshotAndHandsItWithTheScoreToTheShareSheet()
        {
            Phone phone = Run();
            End(phone);
            int score = (int)Score.currentScore;
            using (var output = new Output())
            {
                phone.Execute("tap Share");
                // Share writes exactly one file ending in Screenshot.png to persistentDataPath.
                Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*Screenshot.png"));
                // The logged intent carries the whole-number score as EXTRA_TEXT, then the store
                // link, then startActivity.
                Assert.Contains("EXTRA_TEXT\", \"Scored " + score + " in #", output.Text);
                Assert.Contains("Try to beat me: https://play.google.com", output.Text);
                Assert.Contains("startActivity", output.Text);
            }
            // After sharing, the bottom bar and the currency bar are showing.
            Assert.True(Find<EndScreenMission>().bottomBar.activeSelf && OverlayManager.Instance.IsOpen(OverlayMenu.CurrencyBar));
            phone.Execute("tap Screenshot");
            // Screenshot saves a second png, so the folder then holds two.
            Assert.Equal(2, Directory.GetFiles(Application.persistentDataPath, "*.png").Length);
        }

        [Fact]
        public void TheRunTheDeathAndTheSessionAreReported()
        {
            using (var output = new Output())
            {
                Phone phone = Run();
                PlayerDeath cause = PlayerDeath.None;
                // WaitFor's result is ignored; each check stores TipDatabase.nextTip in cause, so
                // once it is set it names the death that the reports must carry.
                WaitFor(phone, () => (cause = TipDatabase.nextTip) != PlayerDeath.None, 40);
                End(phone);
                // Quitting lets the session's totals be logged too.
                phone.Execute("quit");
                Assert.Contains("[Analytics] gameDeath {sessionNumber=1, missionNumber=1, gameDeath=" + cause + "}", output.Text);
                Assert.Contains("[Analytics] gamePlay {sessionNumber=1, missionNumber=1, isMissionReplay=False, numberOfRevives=0, characterUsed=0, weaponUsed=0, earnedRubies=" + Score.collectableCount, output.Text);
                Assert.Contains("totalPlays=1, totalRubiesEarned=" + Score.collectableCount, output.Text);
                Assert.Contains("deathBy" + cause + "=1", output.Text);
                // Ten "value, " groups inside one event's braces mean an eleventh parameter
                // follows, which the pattern rejects.
                Assert.DoesNotMatch(@"\[Analytics\] \w+ \{([^,}]*, ){10}", output.Text); // the service takes at most 10 parameters an event
            }
        }

        [Fact]
        public void TheSlotMachinesRubiesPrizeDoublesTheNextRunsRubies()
        {
            Phone phone = Run();
            RunnerHero.NextSlotMachineBonus = SlotMachineRewardType.Rubies; // as the reel's Rubies sets it
            End(phone);
            phone.Execute("tap Replay");
            phone.Execute("wait 1");
            int before = Score.collectableCount;
            Hero.hudSystem.AddCollectable(CollectableType.Ruby); // a ruby's pickup
            // With the Rubies prize carried into the replay, a single pickup counts twice.
            Assert.Equal(before + 2, Score.collectableCount);
        }

        [Fact]
        public void ShareAndTheNewBestsShareSendTheirOwnTextWithTheStoreLink()
        {
            Phone phone = Run("\"HighScore\":\"i:10\"");
            End(phone);
            // A regex tail: " in #" and a word, then the store link, with the dots escaped.
            string link = " in #\\w+ !! Try to beat me: https://play\\.google\\.com/";
            using (var output = new Output())
            {
                phone.Execute("tap Share");
                // The plain Share and the NewHighscore popup's Share are tapped in turn, and each
                // must log its own text.
                phone.Execute("tap NewHighscore Share");
                Assert.Matches("EXTRA_TEXT\", \"Scored " + (int)Score.currentScore + link, output.Text);
                Assert.Matches("EXTRA_TEXT\", \"New Highscore " + (int)Score.currentScore + link, output.Text);
            }
        }

        [Fact]
        public void ThePauseScreenShowsTheRunsShurikenSwipeKillSurviveTimeBerserkerKillSkillUseAndUpgradeProgress()
        {
            // The magnet buff at level 1, for the Upgrade mission later in the test.
            Phone phone = Run("\"BUFF_Magnet\":\"i:1\"");
            MissionDetail.currentMission = new[] { new MissionDetail(MissionType.Shuriken, 0, 0, 10, true),
                new MissionDetail(MissionType.SwipeKill, 0, 0, 10, true), new MissionDetail(MissionType.SurviveTime, 0, 0, 10, true) }; // no preset has them
            // The run gets 1.5 s before the kills are counted.
            phone.Execute("wait 1.5");
            Hero.EnemyKilled(0, true, PlayerDeath.Mook); // a shuriken's kill
            phone.Execute("swipe left");
            Hero.EnemyKilled(0, false, PlayerDeath.Mook); // a swipe's kill
            phone.Execute("tap Pause");
            string shown = phone.Execute("show");
            Assert.Contains("Mission 1: Shuriken <color=#ff0000>9</color> Enemies", shown);
            // Each mission drops from 10 to 9 left: the shuriken kill counts only for Shuriken,
            // and the swipe's only for Swipe Kill.
            Assert.Contains("Mission 2: Swipe Kill <color=#ff0000>9</color> Enemies", shown);
            Assert.Matches("Mission 3: Survive <color=#ff0000>[0-9]</color> Minutes", shown); // a second or more

            phone.Execute("tap Resume");
            phone.Execute("wait 4.2"); // the countdown
            // The missions are swapped after the countdown, so only the kill and the skill use
            // below count toward them.
            MissionDetail.currentMission = new[] { new MissionDetail(MissionType.Kill, MissionType_Secondary.Berserker, 0, 10, true),
                new MissionDetail(MissionType.UseSkill, 0, 0, 10, true), new MissionDetail(MissionType.Upgrade, MissionType_Secondary.BuffMagnet, 1, 3, true) };
            // The Berserker cause is what counts for the Kill mission with the Berserker
            // secondary.
            Hero.EnemyKilled(0, false, PlayerDeath.Berserker);
            Hero.hudSystem.AddActiveSkillUse(); // as the skill's use counts it
            phone.Execute("tap Pause");
            shown = phone.Execute("show");
            Assert.Contains("Mission 1: Beat <color=#ff0000>9</color>", shown);
            Assert.Contains("Mission 2: Use <color=#ff0000>9</color>", shown);
            Assert.Contains("Mission 3 Progress: 33%", shown); // level 1 of 3
        }
    }
}
