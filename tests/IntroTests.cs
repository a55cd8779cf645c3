// The boot on "First Scene" (GameIntroScreen, IntroAPI): a first launch and a later one.
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Boots from a first launch and from a later one, and holds the helpers that EndTests boots
    /// through.
    /// </summary>
    public class IntroTests
    {
        /// <summary>A phone past the expansion-file check: the main expansion file is in place.</summary>
        public static Phone Installed(string dataFolder = null)
        {
            Phone phone = Fresh.Phone(dataFolder);
            // A one-byte file at the path the downloader reports makes the main expansion file
            // exist before Boot.
            string main = GooglePlayDownloader.GetMainOBBPath_ifNoExist(GooglePlayDownloader.GetExpansionFilePath());
            Directory.CreateDirectory(Path.GetDirectoryName(main));
            File.WriteAllBytes(main, new byte[] { 1 });
            phone.Boot();
            return phone;
        }

        /// <summary>A returning launch, booted (with these other saves): it goes straight into the next mission's run.</summary>
        public static Phone Returning(string saves = "")
        {
            string data = Fresh.NewDataFolder();
            // The saves are written as a PlayerPrefs.json object with TimesAppOpened at 1, so the
            // launch is not a first play.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"TimesAppOpened\":\"i:1\"" + (saves == "" ? "" : "," + saves) + "}");
            return Installed(data);
        }

        [Fact]
        public void AFirstLaunchShowsTheLogoAndGoesToTheFirstPlay()
        {
            Phone phone = Installed();
            phone.Execute("wait 0.1");
            string shown = phone.Execute("show");
            // A first launch loads Encampment and Area 1 next to DontDestroyOnLoad.
            Assert.StartsWith("scenes: Encampment, Area 1, DontDestroyOnLoad\n", shown);
            Assert.Contains("Logo: LOGO", shown);
            Assert.True(RunnerHero.FirstPlay);
            Assert.False(TutorialObject.tutorialSkip);
            // Four seconds later the logo is gone.
            phone.Execute("wait 4");
            Assert.DoesNotContain("Logo", phone.Execute("show"));
        }

        [Fact]
        public void ALaterLaunchCountsItAndLoadsTheNextMissionsChapter()
        {
            string data = Fresh.NewDataFolder();
            Phone first = Installed(data);
            // The count and the stars of missions 1 to 3 are saved before quit, so the next launch
            // on the same folder reads them.
            PlayerPrefs.SetInt("TimesAppOpened", 1);
            for (int id = 1; id <= 3; id++) MissionChecker.SetStar(id, 1);
            first.Execute("quit");

            Phone phone = Installed(data);
            phone.Execute("wait 0.1");
            Assert.StartsWith("scenes: Additive Load System Chapter 1", phone.Execute("show"));
            // This launch raises the count from 1 to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("TimesAppOpened"));
            // With missions 1 to 3 starred, mission 3 is selected.
            Assert.Equal(3, RunnerHero.SelectedMission.missionId);
            Assert.False(RunnerHero.FirstPlay);
        }
    }
}
