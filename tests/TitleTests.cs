// The title screen (scene 0): menus and overlays, the shops (costumes, weapons, upgrades, dioramas, in-app), the skill pick,
// settings, the sign-in hub, ads, links and tips.
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the title screen through the phone's commands (tap, swipe, key, wait, show, quit) and
    /// checks what show prints, the saved PlayerPrefs and the game's static state. Title and Run
    /// are also used by other test classes that need to start from this screen.
    /// </summary>
    public class TitleTests
    {
        /// <summary>A phone on the title screen, loaded as the menu buttons load it (LoadingScreen.LoadScene(0)) once the boot
        /// is done: its saves those of the data folder, else these (PlayerPrefs.json entries).</summary>
        public static Phone Title(string saves = "", string data = null)
        {
            // Without a folder, a fresh one is made, so each call starts as a new install unless
            // the caller passes an earlier folder back to restart on the same saves.
            data = data ?? Fresh.NewDataFolder();
            string prefs = Path.Combine(data, "PlayerPrefs.json");
            // The seed is written only when no PlayerPrefs.json exists, so a reused folder keeps
            // what the earlier session left and saves is ignored. The braces are added here, so
            // callers pass bare comma-separated "key":"type:value" entries such as those Money
            // builds.
            if (!File.Exists(prefs)) File.WriteAllText(prefs, "{" + saves + "}");
            Phone phone = IntroTests.Installed(data);
            // Scene 0 is loaded the way the menu buttons load it, and the short wait lets it come
            // in before the caller's first command.
            LoadingScreen.LoadScene(0);
            phone.Execute("wait 0.2");
            return phone;
        }

        /// <summary>
        /// Gives two int entries (the i: prefix; f: marks a float, as in the settings test) for the
        /// overall ruby and sakura totals. For example, Money(250, 0) seeds 250 rubies and no
        /// sakura, and more entries can follow after a comma.
        /// </summary>
        public static string Money(int rubies, int sakura) { return "\"collectableCountOverall\":\"i:" + rubies + "\",\"sakuraCountOverall\":\"i:" + sakura + "\""; }

        /// <summary>Runs the commands; returns what the game printed meanwhile.</summary>
        public static string Run(Phone phone, params string[] commands)
        {
            // Only text printed while these commands run is captured, and it is read before the
            // block disposes the capture.
            using (var output = new Output())
            {
                foreach (string c in commands) phone.Execute(c);
                return output.Text;
            }
        }

        [Fact]
        public void TheMenuMovesBetweenCategoriesMenusAndOverlaysUnderTheSavedCurrencies()
        {
            Phone phone = Title(Money(1500, 40));
            string shown = phone.Execute("show");
            Assert.Contains("Rubies Amount: 1500", shown);
            Assert.Contains("Sakura Amount: 40", shown);
            // Going to Shrine and then one category back must leave the slider on index 1. The
            // one-second waits let each slide finish before the next tap.
            Run(phone, "tap Category Shrine", "wait 1", "tap Previous Category", "wait 1");
            Assert.Equal(1, MenuCategorySliderSystem.current.currentSlider);
            Assert.Equal("", phone.Execute("tap Costume Ninja")); // the shop's corner shows
            Run(phone, "tap Customize");
            Assert.Contains("Text: Characters", phone.Execute("show"));
            Run(phone, "tap Back", "tap Settings");
            Assert.True(OverlayManager.Instance.IsOpen(OverlayMenu.Settings));
            // The settings overlay is closed first, so Escape reaches the title itself and opens
            // the exit-game popup instead of only closing the overlay.
            Run(phone, "tap Settings Close", "key Escape");
            Assert.False(OverlayManager.Instance.IsOpen(OverlayMenu.Settings));
            Assert.True(PopupManager.Instance.ExitGame.IsOpen());
        }

        [Fact]
        public void CostumesAreBoughtWithRubiesThenWornAndWornAgainAfterARestart()
        {
            // The folder is kept so the second Title below reopens the same saves, as after a
            // restart.
            string data = Fresh.NewDataFolder();
            Phone phone = Title(Money(250, 0), data);
            Run(phone, "tap Category Shop", "wait 1", "tap Customize", "tap Characters", "tap Costume Ronin");
            Assert.Contains("Price: 300", phone.Execute("show"));
            Run(phone, "tap Equip Character");
            Assert.True(PopupManager.Instance.NoRubies.IsOpen());
            // Kunoichi is affordable: the 50 rubies left out of 250 mean it cost 200. Its label
            // turns to Change, meaning bought but not yet worn.
            Run(phone, "tap NoRubies Close", "tap Costume Kunoichi", "tap Equip Character");
            string bought = phone.Execute("show");
            Assert.Contains("Price: Change", bought);
            Assert.Contains("Rubies Amount: 50", bought);
            // A second Equip wears the costume, turns its label to Used and saves character id 1.
            Run(phone, "tap Equip Character");
            Assert.Contains("Price: Used", phone.Execute("show"));
            Assert.Equal(1, PlayerPrefs.GetInt("EQUIPPED_Character"));
            phone.Execute("quit");

            // The seed is skipped because the folder already has PlayerPrefs.json, so the id and
            // purchase checked below come from the session that just quit.
            Title("", data);
            Assert.Equal(1, RunnerHero.selectedCharacterId);
            Assert.Equal(1, TitleScreen.current.currentCharacterId);
            Assert.True(BuffSkill.HasCostumeBought(1));
        }

        [Fact]
        public void WeaponsAreBoughtWithSakuraThenWornAndRaiseTheXpBonus()
        {
            Phone phone = Title(Money(0, 40));
            Run(phone, "tap Customize", "tap Weapons", "swipe up");
            Assert.Contains("Price: 30", phone.Execute("show"));
            // After the swipe, the shown weapon costs 30, so buying it out of 40 sakura leaves the
            // 10 checked next and saves GEAR_1.
            Run(phone, "tap Equip Weapon");
            string bought = phone.Execute("show");
            Assert.Contains("Sakura Amount: 10", bought);
            Assert.Contains("XP Bonus: +10% XP", bought);
            Assert.True(PlayerPrefs.HasKey("GEAR_1"));
            // Equip wears the bought weapon, so EQUIPPED_Sword holds 1, the same id as GEAR_1.
            Run(phone, "tap Equip Weapon", "tap Preview Weapon");
            Assert.Equal(1, PlayerPrefs.GetInt("EQUIPPED_Sword"));
            // The next weapon becomes current gear id 2. With only 10 sakura its buy opens the
            // no-sakura popup and the total stays 10.
            Run(phone, "swipe up", "tap Equip Weapon");
            Assert.Equal(2, GearUseSystem.currentGearId);
            Assert.True(PopupManager.Instance.NoSakura.IsOpen());
            Assert.Equal(10, ScoreTable.GetOverallScore().sakuraCount);
        }

        [Fact]
        public void ASkillTappedTwiceIsKeptForTheStageItLoads()
        {
            Phone phone = Title();
            // The first tap only picks the skill and shows its description. selectedSkill stays
            // All until the same skill is tapped again after a stage is chosen.
            Run(phone, "tap Category Dojo", "wait 1", "tap Skill Counter");
            Assert.Contains("Skill Description: Tap right before being slashed to counter", phone.Execute("show"));
            Run(phone, "tap Stage Encampment");
            Assert.Contains("Stage Name: Encampment", phone.Execute("show"));
            Assert.Equal(CharacterSkill.All, RunnerHero.selectedSkill);
            // The second tap confirms the skill and loads the chosen stage, which is first in the
            // scene list after 0.1 s.
            Run(phone, "tap Skill Counter", "wait 0.1");
            Assert.Equal(CharacterSkill.Counter, RunnerHero.selectedSkill);
            Assert.StartsWith("scenes: Encampment", phone.Execute("show"));
        }

        [Fact]
        public void UpgradesCostRubiesByLevelShowTheirDurationAndFillUp()
        {
            // This is 21,200 rubies with SpeedUp already at level 6, where its last level costs
            // 20,000 and Magnet's first costs 100.
            Phone phone = Title(Money(21200, 0) + ",\"BUFF_SpeedUp\":\"i:6\"");
            Run(phone, "tap Customize", "tap Upgrades");
            string shown = phone.Execute("show");
            Assert.Contains("Magnet Cost: 100", shown);
            Assert.Contains("SpeedUp Cost: 20,000", shown);
            Assert.Contains("Dummy Cost: WIP", shown);
            // Together these taps spend all 21,200: SpeedUp fills up, Magnet goes from 0 to level
            // 2, and ExtraLife turns to USED. At level 2 Magnet lasts 10 s plus 2 per level, which
            // is 14 s.
            Run(phone, "tap Upgrade SpeedUp", "tap Upgrade Magnet", "tap Upgrade Magnet", "tap Upgrade ExtraLife");
            shown = phone.Execute("show");
            Assert.Contains("SpeedUp Cost: FULL", shown);
            Assert.Contains("Magnet Cost: 2,000", shown);
            Assert.Contains("Magnet Lasts: LASTS FOR 14 SECS", shown);
            Assert.Contains("ExtraLife Cost: USED", shown);
            Assert.Contains("Rubies Amount: 0", shown);
            Assert.Equal(2, PlayerPrefs.GetInt("BUFF_Magnet"));
            // Magnet's next level costs 2,000 with no rubies left, so the no-rubies popup opens.
            Run(phone, "tap Upgrade Magnet");
            Assert.True(PopupManager.Instance.NoRubies.IsOpen());
        }

        [Fact]
        public void DioramasAreBoughtWithSakuraAndStayBought()
        {
            Phone phone = Title(Money(0, 100));
            Run(phone, "tap Category Shrine", "wait 1", "tap Diorama Gallery", "wait 0.1");
            string shown = phone.Execute("show");
            Assert.StartsWith("scenes: Diorama", shown);
            Assert.Contains("Price: 30", shown);
            // The first diorama costs 30, leaving 70 of the 100 sakura. Two Next taps reach one
            // priced 90, which is more than 70, so that buy is refused and the total stays 70.
            Run(phone, "tap Buy Diorama", "tap Next Diorama", "tap Next Diorama", "tap Buy Diorama");
            shown = phone.Execute("show");
            Assert.Contains("Price: 90", shown); // 70 sakura: refused
            Assert.Contains("Sakura Amount: 70", shown);
            // Back on the shrine, Tap To Play shows the bought diorama by name and with no price,
            // since it stays owned.
            Run(phone, "tap Back", "wait 0.1", "tap Category Shrine", "wait 1", "tap Tap To Play", "wait 0.1");
            shown = phone.Execute("show");
            Assert.Contains("Diorama Text: Encampment at Dusk", shown);
            Assert.DoesNotContain("Price", shown);
        }

        [Fact]
        public void TheStoreListsTheProductsAndAPurchaseTheStoreDeclinesGrantsNothing()
        {
            Phone phone = Title();
            Run(phone, "tap Store", "wait 0.1");
            string shown = phone.Execute("show");
            Assert.Contains("Product Name: 1000 Rubies", shown);
            Assert.Contains("Product Price: 4.99", shown); // the item's own price: the store has no local one
            // With no approval queued, the store declines the large ruby pack, and the overall
            // rubies stay at 0.
            Assert.Contains("purchase of rubies_large: payment declined", Run(phone, "tap Buy 3"));
            Assert.Equal(0, ScoreTable.GetOverallScore().collectableCount);
            Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Run(phone, "tap Restore"));
        }

        [Fact]
        public void APaidPurchaseIsCreditedWithTheStoresReceiptAndTheNextUnpaidOneIsNot()
        {
            Phone phone = Title();
            Run(phone, "tap Store", "wait 0.1");
            // Only the next purchase is approved. The first Buy gets a valid receipt and credits
            // 1000 rubies; the second is unpaid, so the saved total stays 1000.
            StandInStore.ApproveNextPurchase();
            Assert.Contains("Receipt is valid", Run(phone, "tap Buy"));
            Assert.Equal(1000, ScoreTable.GetOverallScore().collectableCount);
            Run(phone, "tap Buy");
            Assert.Equal(1000, PlayerPrefs.GetInt("collectableCountOverall"));
        }

        [Fact]
        public void TheSettingsChangeAndResetWipesTheSaves()
        {
            // A float achievement entry is seeded next to the currencies, so the reset can be
            // checked to clear both int and float keys.
            Phone phone = Title(Money(500, 5) + ",\"Achievement Type TrapJump\":\"f:3\"");
            Run(phone, "tap Settings", "tap Music");
            Assert.False(GameSettings.GetMusic());
            Assert.Contains("Tooltip: Music is now Off", phone.Execute("show"));
            // One tap from the default 2 gives 0 (Low), so sensitivity wraps round rather than
            // climbing.
            Run(phone, "tap Sensitivity");
            Assert.Equal(0, GameSettings.GetSensitivity());
            Assert.Contains("Tooltip: Control sensitivity is set to Low", phone.Execute("show"));
            // Reset quits the phone. Afterwards the totals and the achievement read back as zero,
            // and the music setting's key is gone.
            Run(phone, "tap Reset");
            Assert.True(phone.Quit);
            Assert.Equal((0, 0f), (PlayerPrefs.GetInt("collectableCountOverall"), PlayerPrefs.GetFloat("Achievement Type TrapJump")));
            Assert.False(PlayerPrefs.HasKey("SettingsMusic"));
        }

        [Fact]
        public void TheHubOpensTheLeaderboardsAndAchievementsOfTheSignedInPlayer()
        {
            Phone phone = Title();
            // The hub opens on the signed-in local player, and its two buttons are checked by the
            // lines they print.
            Run(phone, "tap Leaderboards");
            Assert.True(OverlayManager.Instance.IsOpen(OverlayMenu.GameCenterHub));
            Assert.Contains("Player: Welcome Local Player", phone.Execute("show"));
            Assert.Contains("[PlayGames] ShowLeaderboardUI", Run(phone, "tap Leaderboard"));
            Assert.Contains("[PlayGames] ShowAchievementsUI", Run(phone, "tap Achievements"));
        }

        [Fact]
        public void AdsStartAfterTenSecondsMoreGamesLinksAndATipShow()
        {
            Phone phone = Title();
            Assert.Contains("[Chartboost] showMoreApps Default", Run(phone, "tap More Games"));
            // Ads are not set up when the title opens, only after ten seconds on it.
            Assert.False(Advertisement.isInitialized);
            phone.Execute("wait 10");
            Assert.True(Advertisement.isInitialized);
            // The social buttons are checked by the URL-opening lines they log, not by any page
            // loading.
            Assert.Contains("[Application] OpenURL https://fb.me/", Run(phone, "tap Facebook"));
            Assert.Contains("[Application] OpenURL https://twitter.com/", Run(phone, "tap Twitter"));
            string shown = phone.Execute("show");
            Assert.Contains("Tip Header: Game Tips", shown);
            Assert.Contains("keep moving", shown);
        }
    }
}
