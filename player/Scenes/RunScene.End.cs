// After the run: the revive screen (GameOverHud with the death's tip), the slot machine, the end window and the end
// screen prefab that HudSystem.StartEndScreen instantiates: EndScreenMission with its level panel, star panel and
// buttons in the chapters' runs, EndScreen with the three missions in the first play ("Encampment"; the two both save
// the run, so one screen has one of them). Their clips set the allowChange* flags and call DetailedResultsFinished.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        /// <summary>
        /// Builds the run's screens on a new "Run Canvas" and hands each one to the hero. The end
        /// screen window is created with a null parent, so it is not under that canvas.
        /// </summary>
        static void Screens(RunnerHero hero)
        {
            Canvas canvas = Canvas("Run Canvas");
            hero.gameOverHud = GameOver(canvas.transform);
            hero.slotMachine = Slot(canvas.transform);
            hero.endScreenWindow = New<EndScreenWindow>("End Screen Window", null, false);
            hero.endScreenWindow.levelUpParticle = Obj("Level Up Particle", hero.endScreenWindow.transform);
            hero.moveList = New<MoveList>("Move List", canvas.transform, false);
            // Only a scene named exactly "Encampment" gets the missions screen, and every other
            // scene gets the chapter results screen. This reads hero.gameObject.scene, so the hero
            // must already belong to the scene being built.
            hero.hudSystem.endScreen = (hero.gameObject.scene.name == "Encampment" ? MissionsScreen() : ResultsScreen()).transform;
        }

        /// <summary>The revive screen: the tip for the death, the price, Revive and Skip; its opening clip starts the
        /// countdown (the clip's event), after which it moves on.</summary>
        static GameObject GameOver(Transform parent)
        {
            // Every part of the revive screen is a child of this "Game Over" object, which is
            // hidden again at the end of the method.
            GameOverHud screen = Add<GameOverHud>(UiObj("Game Over", parent));
            Add<AudioSource>(screen.gameObject);
            Transform t = screen.transform;
            screen.progress = Slider("Revive Time", t);
            screen.textPrice = Text("Revive Price", t);
            screen.textInfo = Text("Revive Info", t);
            screen.countDown = Image("Revive Count Down", t);
            screen.backgroundFlash = Image("Flash", t);
            // darkenImage is an array, but only one Image is put in it.
            screen.darkenImage = new[] { Image("Darken", t) };
            // The sprites and sounds are two three-element arrays in the same order, "1", "2",
            // "3".
            screen.startCountDown = new[] { BlankSprite("1"), BlankSprite("2"), BlankSprite("3") };
            screen.countDownSound = new[] { Clip("1", 0.2f), Clip("2", 0.2f), Clip("3", 0.2f) };
            screen.reviveButton = Button("Revive", t, "REVIVE");
            OnClick(screen.reviveButton, screen.Revive);
            OnClick(Button("Skip", t, "SKIP"), screen.Skip);
            screen.tipPanel = Add<TipPanel>(UiObj("Tip", t));
            screen.tipPanel.playerDeath = Text("Death", screen.tipPanel.transform);
            screen.tipPanel.gameTip = Text("Tip Text", screen.tipPanel.transform);
            TipDatabase tips = Add<TipDatabase>(screen.tipPanel.gameObject);
            // Reflection gives every public GameTip[] field of TipDatabase a single tip. The tip
            // text is "Tip: " plus the field name with its first seven characters dropped, so a
            // twelve-letter name "abcdefgHijkl" gives "Tip: Hijkl". A name of exactly seven
            // characters gives just "Tip: ", and a shorter one makes Substring throw.
            foreach (var f in typeof(TipDatabase).GetFields().Where(f => f.FieldType == typeof(GameTip[])))
                f.SetValue(tips, new[] { new GameTip { tip = "Tip: " + f.Name.Substring(7) } });
            screen.tipPanel.database = tips;
            screen.sakuraIcon = Image("Sakura Icon", t).gameObject;
            screen.sakuraToolTip = Text("Sakura Tool Tip", t, "Pay with sakura").gameObject;
            screen.sakuraUpdate = Add<SakuraText>(UiObj("Sakura Balance", t));
            // Unlike the other texts here, the SakuraText's Text is on its own object, not on a
            // child.
            screen.sakuraUpdate.textUI = Add<Text>(screen.sakuraUpdate.gameObject);
            // The clip lasts one second, and the event sits at that same second. EnableCountdown
            // is therefore sent only when the opening clip ends.
            Clips(screen.gameObject, 1f, "Game Over").clip.AddEvent(new AnimationEvent { time = 1f, functionName = "EnableCountdown" });
            screen.gameObject.SetActive(false);
            return screen.gameObject;
        }

        /// <summary>The bonus screen of a run that found the token: the reel of rewards for the next run.</summary>
        static SlotMachine Slot(Transform parent)
        {
            SlotMachine slot = Add<SlotMachine>(UiObj("Slot Machine", parent));
            Add<AudioSource>(slot.gameObject);
            // The slot machine has four reward types. Each one is worth 1 and uses a blank sprite
            // named after its enum value.
            slot.reward = new[] { SlotMachineRewardType.Rubies, SlotMachineRewardType.Sakura, SlotMachineRewardType.Keys, SlotMachineRewardType.RandomCharacter }
                .Select(r => new SlotMachineReward { rewardType = r, rewardAmount = 1, rewardSprite = BlankSprite(r.ToString()) }).ToArray();
            slot.bonusScreen = UiObj("Bonus Screen", slot.transform);
            slot.spriteRenderer = Image("Slot", slot.bonusScreen.transform);
            // Only the GameObject of the "TAP!" text is kept, not the Text component.
            slot.rewardText = Text("Reward", slot.bonusScreen.transform, "TAP!").gameObject;
            slot.audioRoll = Clip("Roll", 0.1f);
            slot.audioBonusWin = Clip("Win", 0.5f);
            slot.audioBonusLose = Clip("Lose", 0.5f);
            slot.gameObject.SetActive(false);
            return slot;
        }

        /// <summary>The chapters' end screen (EndScreenMission): the run's details, then the score, the best, the
        /// level bar, the mission's stars, and the buttons (replay, menu, next mission, share, screenshot, double
        /// rubies, unlock all stars).</summary>
        static GameObject ResultsScreen()
        {
            GameObject prefab = Prefab("End Screen");
            EndScreenMission end = Add<EndScreenMission>(prefab);
            Add<AudioSource>(prefab);
            Transform c = Canvas("End Canvas", prefab.transform).transform;
            // The screen has two groups: the detailed run figures, and the results that follow
            // them. The clip below calls DetailedResultsFinished at one second, between the two.
            end.detailedResults = UiObj("Detailed Results", c);
            Transform d = end.detailedResults.transform;
            end.scoreText2 = Text("Run Score", d);
            end.distanceText = Text("Distance", d);
            end.beatenText = Text("Beaten", d);
            end.maxComboText = Text("Max Combo", d);
            end.activeSkillText = Text("Skills Used", d);
            end.boostUseText = Text("Boosts", d);
            end.textMissionLevel2 = Text("Detail Mission", d);
            end.afterDetailedResults = UiObj("Results", c);
            Transform r = end.afterDetailedResults.transform;
            end.scoreText = Text("Score", r);
            end.leaderScore = Text("Best", r);
            // As on the revive screen, the sakura and ruby counters put their Text on the same
            // object as the counter component.
            end.sakuraText = Add<SakuraText>(UiObj("Sakura", r));
            end.sakuraText.textUI = Add<Text>(end.sakuraText.gameObject);
            end.rubiesText = Add<CurrencyText>(UiObj("Rubies", r));
            end.rubiesText.textUI = Add<Text>(end.rubiesText.gameObject);
            end.keysText = Text("Keys", r);

            // This level panel points back to its EndScreenMission and adds the level-up
            // multiplier text. It also has a "Level Unlock" object that starts hidden.
            LevelSystemPanel level = Add<LevelSystemPanel>(UiObj("Level Panel", r));
            level.endScreen = end;
            level.levelText = Text("Level", level.transform);
            level.multiplierText = Text("Multiplier", level.transform);
            level.multiplierTextLevelUp = Text("Multiplier Level Up", level.transform);
            level.experienceText = Text("XP", level.transform);
            level.experienceSlider = Slider("XP Bar", level.transform);
            level.levelUnlock = UiObj("Level Unlock", level.transform);
            level.levelUnlock.SetActive(false);
            end.endScreenLevelSystem = level;

            Transform m = UiObj("Mission Panel", r).transform;
            end.textLevelArea = Text("Area", m);
            end.textMissionLevel = Text("Mission", m);
            end.textMissionMain = Text("Mission Name", m);
            end.textMissionSecondary = Text("Mission Goal", m);
            end.textMissionSpecial = Text("Mission Special", m);
            end.imageMission = Add<MissionIcon>(UiObj("Mission Icon", m));
            end.imageMission.image = Add<Image>(end.imageMission.gameObject);
            end.imageMission.iconSet = Add<MissionIconSet>(end.imageMission.gameObject);
            // There is one icon entry per MissionType value, in Enum.GetValues order, each with a
            // blank sprite named after the value.
            end.imageMission.iconSet.icons = System.Enum.GetValues(typeof(MissionType)).Cast<MissionType>().Select(t => new MissionIconData { missionType = t, sprite = BlankSprite(t.ToString()) }).ToArray();
            // These are three parallel arrays, so index i holds the goal text, slider and image of
            // star i + 1.
            end.textStars = new Text[3];
            end.sliderStars = new Slider[3];
            end.imageStars = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                end.textStars[i] = Text("Star Goal " + (i + 1), m);
                end.sliderStars[i] = Slider("Star " + (i + 1), m);
                end.imageStars[i] = Image("Star Image " + (i + 1), m);
            }
            end.recordedStarImage = BlankSprite("Recorded Star");
            end.unlockAllButton = Button("Unlock All Stars", m, "UNLOCK ALL STARS").gameObject;
            // Unlock All Stars calls the same SkipMission as the Skip Mission button in the bottom
            // bar, but only its GameObject is stored.
            OnClick(end.unlockAllButton.GetComponent<Button>(), end.SkipMission);
            end.shurikenQuotaObject = UiObj("Stars Needed", m);
            end.shurikenQuotaMissionText = Text("Next Locked Mission", end.shurikenQuotaObject.transform);
            end.shurikenQuotaShurikenText = Text("Stars To Unlock", end.shurikenQuotaObject.transform);

            end.bottomBar = UiObj("Bottom Bar", c);
            Transform b = end.bottomBar.transform;
            Button replay = Button("Replay", b, "REPLAY");
            OnClick(replay, Add<ReplayButton>(replay.gameObject).SetTransition);
            Button menu = Button("Menu", b, "MENU");
            OnClick(menu, Add<ReturnToMenuButton>(menu.gameObject).SetTransition);
            // This Button overload also returns the label Text. MissionPlayLatest receives it
            // through its text field, together with endScreen = true.
            Button next = Button("Next Mission", b, "NEXT MISSION", out Text nextText);
            end.missionPlayLatest = Add<MissionPlayLatest>(next.gameObject);
            end.missionPlayLatest.endScreen = true;
            end.missionPlayLatest.text = nextText;
            OnClick(next, end.missionPlayLatest.SetTransition);
            end.shareButton = Button("Share", b, "SHARE");
            Share share = Add<Share>(c.gameObject); // not on the button: the bar it sits in hides while the screenshot is taken
            // The share banner is the only entry in shareInterface, and it starts inactive. The
            // bottom bar is the only entry in nonShareInterface.
            share.shareInterface = new[] { Text("Share Banner", c, "SHARE").gameObject };
            share.shareInterface[0].SetActive(false);
            share.nonShareInterface = new[] { end.bottomBar };
            OnClick(end.shareButton, share.ShareTapped);
            Button shot = Button("Screenshot", b, "SCREENSHOT");
            // The Screenshot button carries both a ScreenshotButton and a ReplayScreenshot. The
            // click goes to ReplayScreenshot.ScreenShotReplay.
            Add<ScreenshotButton>(shot.gameObject);
            OnClick(shot, Add<ReplayScreenshot>(shot.gameObject).ScreenShotReplay);
            Button freebie = Button("Double Rubies", b, "DOUBLE RUBIES");
            OnClick(freebie, Add<FreebieButton>(freebie.gameObject).ShowAd);
            end.freebieButton = freebie.gameObject;
            Button skip = Button("Skip Mission", b, "SKIP MISSION");
            OnClick(skip, end.SkipMission);
            end.skipMissionButton = skip.gameObject;
            skip.gameObject.SetActive(false); // shown with a queued popup while the mission lacks stars

            // The new-weapon popup system gets its own WeaponLibrary on the same object, filled
            // from Costumes.WeaponInfos().
            end.newWeaponPopupSystem = Add<NewWeaponPopupSystem>(UiObj("New Weapon", c));
            end.newWeaponPopupSystem.weaponLibrary = Add<WeaponLibrary>(end.newWeaponPopupSystem.gameObject);
            end.newWeaponPopupSystem.weaponLibrary.weaponInfo = Costumes.WeaponInfos();
            // This popup fills only a header, an icon and a close button. The assignment inside
            // OnClick stores the button in popup.closeButton and also passes it as the click
            // target, and the popup is hidden before it is handed to the system.
            Popup popup = Add<Popup>(UiObj("New Weapon Popup", end.newWeaponPopupSystem.transform));
            popup.containerHeader = Text("Weapon Name", popup.transform);
            popup.icon = Image("Weapon Icon", popup.transform);
            OnClick(popup.closeButton = Button("New Weapon Close", popup.transform, "Close"), popup.Close);
            popup.gameObject.SetActive(false);
            end.newWeaponPopupSystem.popup = popup;

            // The end screen clip lasts two seconds, and DetailedResultsFinished fires at its
            // one-second mark.
            AnimationClip clip = Clips(prefab, 2f, "End Screen").clip;
            clip.AddEvent(new AnimationEvent { time = 1f, functionName = "DetailedResultsFinished" });
            // Each flag gets a curve on the root object's EndScreenMission. The first key's
            // infinite out-tangent holds the curve at 0 until the key at 1.5 s, where it steps to
            // 1. So the four allowChange flags are still 0 when DetailedResultsFinished fires at 1
            // s, and they read 1 from 1.5 s until the clip ends at 2 s.
            foreach (string flag in new[] { "allowChangeLevel", "allowChangeMission", "allowChangeCurrency", "allowChangeScore" })
                clip.SetCurve("", typeof(EndScreenMission), flag, new AnimationCurve(new Keyframe(0, 0, 0, float.PositiveInfinity), new Keyframe(1.5f, 1)));
            return prefab;
        }

        /// <summary>The first play's end screen (EndScreen): score, best, currencies, the three missions with their
        /// reward alert, the leaderboards, replay and menu.</summary>
        static GameObject MissionsScreen()
        {
            // The first play's end screen puts everything directly on its canvas. Unlike
            // ResultsScreen, no AudioSource is added, though the reward clip is still assigned.
            GameObject prefab = Prefab("End Screen");
            EndScreen end = Add<EndScreen>(prefab);
            Transform c = Canvas("End Canvas", prefab.transform).transform;
            end.scoreText = Text("Score", c);
            end.distanceCurrent = Text("Distance", c);
            end.leaderScore = Text("Best", c);
            end.leaderDistance = Text("Best Distance", c);
            end.rubiesText = Text("Rubies", c);
            end.sakuraText = Text("Sakura", c);
            end.keysText = Text("Keys", c);
            end.levelGui = Row("Level", c);
            end.MissionsOn = UiObj("Missions", c).transform;
            // The "ALL MISSIONS DONE" text starts hidden, next to the container that holds the
            // mission rows.
            end.MissionsOff = Text("Missions Done", c, "ALL MISSIONS DONE").transform;
            end.MissionsOff.gameObject.SetActive(false);
            // Enumerable.Range(1, 3) yields 1, 2 and 3, so the three rows are named "Mission 1" to
            // "Mission 3" and sit under MissionsOn.
            end.missionGui = Enumerable.Range(1, 3).Select(i => Row("Mission " + i, end.MissionsOn)).ToArray();
            end.alertGui = Add<AlertGui>(UiObj("Mission Reward", c));
            end.alertGui.currencyText = Text("Reward", end.alertGui.transform);
            end.alertGui.gameObject.SetActive(false);
            end.audioReward = Clip("Reward", 0.5f);
            // The Apple field gets an empty object that starts inactive. The Google field gets the
            // actual leaderboard button created next.
            end.gameCenterButtonApple = UiObj("Game Center", c);
            end.gameCenterButtonApple.SetActive(false);
            Button board = Button("Leaderboards", c, "LEADERBOARDS");
            OnClick(board, Add<GameCenterButton>(board.gameObject).ShowLeaderboardUI);
            end.gameCenterButtonGoogle = board.gameObject;
            Button replay = Button("Replay", c, "REPLAY");
            OnClick(replay, Add<ReplayButton>(replay.gameObject).SetTransition);
            Button menu = Button("Menu", c, "MENU");
            OnClick(menu, Add<ReturnToMenuButton>(menu.gameObject).SetTransition);
            return prefab;
        }

        /// <summary>
        /// Builds a progress row as a "&lt;name&gt; Row" object holding a header, a progress text
        /// and a slider. Both the level row and the mission rows are built this way.
        /// </summary>
        static ProgressGui Row(string name, Transform parent)
        {
            ProgressGui row = Add<ProgressGui>(UiObj(name + " Row", parent));
            row.headerText = Text(name, row.transform);
            row.secondaryText = Text(name + " Progress", row.transform);
            row.thisSlider = Slider(name + " Bar", row.transform);
            return row;
        }
    }
}
