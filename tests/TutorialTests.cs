// The first play: a first launch's intro brings the hero into the tutorial, whose steps ask for moves and a
// quota of slashes; its end ends the first play, so the next boot is a returning launch. The dojo replays it.
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        static RunnerHero Hero { get { return RunnerHero.current; } }

        /// <summary>Slashes the enemies that come (a tap on their lane) until done or the time is up.</summary>
        static void Slash(Phone phone, float seconds, System.Func<bool> done)
        {
            for (float t = 0; t < seconds && !done(); t += 0.05f)
            {
                RunnerEnemy enemy = RunTests.Ahead<RunnerEnemy>(3, 10, e => !e.isDying);
                phone.Execute(enemy == null ? "wait 0.05" : "tap " + RunTests.Lanes[RunTests.Lane(RunTests.Local(enemy))]);
            }
        }

        /// <summary>The tutorial from its welcome splash through its slash quota, played with typed commands.</summary>
        static void PlayTutorial(Phone phone)
        {
            Assert.Contains("Tutorial Welcome Text: Welcome, young ninja!", phone.Execute("show"));
            Assert.Equal(0f, Time.timeScale); // the splash holds the run until OK
            phone.Execute("tap OK");
            Assert.Equal(1f, Time.timeScale);
            phone.Execute("swipe right"); // not what the first step asks for; the left swipe back from there is
            foreach (var (swipe, step) in new[] { ("left", "MoveLeft"), ("right", "MoveRight"), ("up", "Jump"), ("down", "Slide") })
            {
                phone.Execute("wait 1"); // at a new player's pace: no enemy comes before the slash step
                Assert.Contains("Tutorial " + step + " Text", phone.Execute("show"));
                Assert.Null(UnityEngine.Object.FindObjectOfType<RunnerEnemy>());
                phone.Execute("swipe " + swipe);
            }
            Assert.Contains("Quota: Beat 3 Enemies", phone.Execute("show"));
            Slash(phone, 10, () => Hero.hudSystem.currentScore.killCount == 2);
            Assert.Contains("Quota: Beat 1 Enemy", phone.Execute("show"));
            Slash(phone, 10, () => Hero.currentTutorial.name != "Tutorial Slash");
            Assert.Equal(3, Hero.hudSystem.currentScore.killCount);
        }

        [Fact]
        public void AFirstLaunchPlaysTheIntroAndTheTutorialWhoseEndMakesTheNextBootAReturningLaunch()
        {
            string data = Fresh.NewDataFolder();
            Phone phone = IntroTests.Installed(data);
            phone.Execute("wait 1");
            Assert.Contains("Run Intro Text: READY", phone.Execute("show"));
            Assert.False(Hero.gameObject.activeInHierarchy); // the intro holds the hero back
            phone.Execute("wait 3");
            Assert.True(Hero.gameObject.activeInHierarchy && !RunnerHero.FirstPlay && !TutorialObject.tutorialSkip);
            Assert.IsType<TileLoopIntro>(Hero.tileCanvas.GetGameTiles().Last().tile); // the area's tile set took the intro tile
            PlayTutorial(phone);
            Assert.Contains("Tutorial Ready Text", phone.Execute("show"));
            Slash(phone, 4.5f, () => false);
            Assert.Contains("Tutorial Done Text", phone.Execute("show"));
            Assert.False(PlayerPrefs.HasKey("TimesAppOpened"));
            Slash(phone, 2.1f, () => false);
            Assert.True(TutorialObject.tutorialSkip && !Hero.HasTutorial() && !Hero.isDying);
            Assert.Equal(1, PlayerPrefs.GetInt("TimesAppOpened"));
            Assert.Contains("Score: ", phone.Execute("show")); // the timed step brought the score back
            phone.Execute("quit");

            phone = IntroTests.Installed(data);
            phone.Execute("wait 0.2");
            Assert.StartsWith("scenes: Additive Load System Chapter 1, Area 1, DontDestroyOnLoad\n", phone.Execute("show"));
            Assert.True(TutorialObject.tutorialSkip && !Hero.HasTutorial() && Hero.gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheDojosTutorialButtonReplaysTheIntroAndTheTutorial()
        {
            Phone phone = TitleTests.Title("\"TimesAppOpened\":\"i:1\"");
            TitleTests.Run(phone, "tap Category Dojo", "wait 1", "tap Tutorial", "wait 1.5");
            string shown = phone.Execute("show");
            Assert.StartsWith("scenes: Additive Load System Chapter 1, Area 1, DontDestroyOnLoad\n", shown);
            Assert.Contains("Run Intro Text: READY", shown);
            Assert.False(Hero.gameObject.activeInHierarchy);
            phone.Execute("wait 3");
            PlayTutorial(phone);
        }
    }
}
