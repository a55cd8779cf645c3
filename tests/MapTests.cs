// The title's mission map: missions locked or unlocked with their stars, the mission window, skipping a mission for
// rubies, and starting one.
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Works the title's mission map through presses at icons' screen positions and checks the
    /// icons, the mission window and the saved stars.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// Builds one save entry whose stars are stored as a float, as the f: prefix shows.
        /// </summary>
        static string Stars(int mission, int stars) { return "\"Star Mission " + mission + "\":\"f:" + stars + "\""; }

        /// <summary>A press on a map icon where it shows (the newest unlocked mission is at the screen's centre): a finger
        /// down on it, a few frames, up.</summary>
        static void Press(Phone phone, string icon)
        {
            // The icon's world position goes through the main camera to screen pixels, so the
            // touch lands where the icon is drawn.
            Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(icon).transform.position);
            TitleTests.Run(phone, "touch " + p.x + " " + p.y, "wait 0.1", "release", "wait 0.1");
        }

        /// <summary>
        /// The open window's three star sliders, one value per star.
        /// </summary>
        static float[] Sliders() { return System.Array.ConvertAll(MissionWindow.current.sliderStars, s => s.value); }

        [Fact]
        public void MissionsShowLockedOrUnlockedWithTheirStarsAndUnlockAsStarsAddUp()
        {
            // 4 stars: mission 3 (4 needed, mission 2 starred) opens now, mission 4 (5 needed) stays locked.
            Phone phone = TitleTests.Title(Stars(1, 3) + "," + Stars(2, 1));
            string shown = phone.Execute("show");
            Assert.Contains("Area Name: Catacombs", shown);
            Assert.Contains("Icon 2: Mission 2", shown);
            Assert.Contains("Icon 3: Mission 3", shown);
            Assert.Contains("Icon 4: Locked", shown);
            Assert.Contains("Icon 4 Needs: 5", shown);
            Assert.True(MissionChecker.IsMissionUnlocked(3));
            MissionLevelIcon two = GameObject.Find("Icon 2").GetComponent<MissionLevelIcon>();
            // Mission 2's one star shows as the first of its three star sprites.
            Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(two.renderStars, r => r.sprite == two.acquiredStar));
            // The newest unlocked icon is mission 3, the one the fourth star opened.
            Assert.Equal(3, MissionMapUI.Instance.GetNewestIcon().missionSettings.missionId);

            Press(phone, "Icon 4");
            Assert.True(PopupManager.Instance.MissionIsLocked.IsOpen());
        }

        [Fact]
        public void TheWindowShowsTheGoalsTheHighScoreAndASliderAStar()
        {
            Phone phone = TitleTests.Title(Stars(1, 1));
            Press(phone, "Icon 1");
            Assert.DoesNotContain("Exception", TitleTests.Run(phone, "wait 0.1")); // Play's loading bar follows the finger
            string shown = phone.Execute("show");
            Assert.Contains("Mission: Mission 1", shown);
            // Mission 1's window shows a high score of 1,000, a goal of 15 kills for the third
            // star, and 5,000 as the skip price.
            Assert.Contains("Highscore: 1,000", shown);
            Assert.Contains("Goal Detail: Beat <color=#ff0000>15</color> Enemies", shown);
            Assert.Contains("Star Goal 3: 15", shown);
            Assert.Contains("Text: 5,000", shown);
            // With one star, only the first slider is full.
            Assert.Equal(new[] { 1f, 0f, 0f }, Sliders());
        }

        [Fact]
        public void SkippingPaysFiveThousandRubiesForThreeStarsAndIsRefusedWithoutThem()
        {
            // Exactly 5000 rubies: the first skip spends them all, so the second is refused.
            Phone phone = TitleTests.Title(TitleTests.Money(5000, 0));
            Press(phone, "Icon 1");
            phone.Execute("tap Skip");
            Assert.True(PopupManager.Instance.UnlockMission.IsOpen());
            phone.Execute("tap UnlockMission OK");
            Assert.Equal(3, MissionChecker.GetMissionStars(1));
            Assert.Equal(0, ScoreTable.GetOverallScore().collectableCount);
            // After the skip, all three sliders are full.
            Assert.Equal(new[] { 1f, 1f, 1f }, Sliders());

            TitleTests.Run(phone, "tap Back", "wait 0.1");
            // Back on the map, mission 1's three stars have unlocked mission 2.
            Assert.Contains("Icon 2: Mission 2", phone.Execute("show"));
            Press(phone, "Icon 2");
            TitleTests.Run(phone, "tap Skip", "tap UnlockMission OK");
            Assert.True(PopupManager.Instance.NoRubies.IsOpen());
            // The refused skip leaves mission 2's saved stars at -1.
            Assert.Equal(-1, PlayerPrefs.GetFloat("Star Mission 2"));
        }

        [Fact]
        public void PlayStartsTheMissionInItsChaptersScene()
        {
            Phone phone = TitleTests.Title(Stars(1, 1));
            Press(phone, "Icon 1");
            TitleTests.Run(phone, "tap Skip", "key Escape", "tap Play", "wait 1"); // two popups open: the transition closes both
            Assert.StartsWith("scenes: Additive Load System Chapter 1", phone.Execute("show"));
            Assert.False(PopupManager.Instance.AnyPopupIsOpen());
            Assert.Equal(1, RunnerHero.SelectedMission.missionId);
            // It is the same instance as in the full list, not a copy.
            Assert.Same(MissionFullList.GetMission(1), RunnerHero.SelectedMission);
            Assert.Equal(1, AnalyticsSystem.currentGamePlay.MissionNumber);
            // Mission 1 already had a star, so this play counts as a replay.
            Assert.True(AnalyticsSystem.currentGamePlay.IsMissionReplay);
            // A mission started from the map skips the tutorial.
            Assert.True(TutorialObject.tutorialSkip);
        }

        [Fact]
        public void AMissionsAreaPicksItsChapter()
        {
            Phone phone = TitleTests.Title();
            MissionPlay.LoadMission(MissionFullList.GetMission(46));
            phone.Execute("wait 0.1");
            // Mission 46's area is in chapter 2, so that chapter's scene is loaded.
            Assert.StartsWith("scenes: Additive Load System Chapter 2", phone.Execute("show"));
        }
    }
}
