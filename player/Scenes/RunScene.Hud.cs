// The run's HUD (HudSystem): score, combo, charms and quota, lane grids with their alerts, mission stars, the leader to
// beat, the buff row, the skill charge and button, the pause button and the lane buttons (NinjaGuiNewButtons). It sits
// under its own camera, away from the world, so the main camera's touches never reach it.
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        /// <summary>
        /// The buff row's icons are built hidden, in this order, further down. TileCanvas's pickups
        /// use only the first four of these eight buffs.
        /// </summary>
        static readonly BuffSkills[] s_Buffs = { BuffSkills.Magnet, BuffSkills.SpeedUp, BuffSkills.UnlimitedShuriken, BuffSkills.ComboMaker, BuffSkills.BulletTime, BuffSkills.BackStep, BuffSkills.RunStep, BuffSkills.SlashAll };

        static HudSystem Hud(RunnerHero hero)
        {
            GameObject root = Obj("HUD");
            // Every HUD object sits under this root, both cameras included, and so inherits its
            // offset of 1000 below the world's origin.
            root.transform.position = new Vector3(0, -1000, 0);
            Camera camera = New<Camera>("Hud Camera", root.transform);
            camera.depth = 1;
            GameObject lower = Obj("Hud Camera Lower", root.transform);
            // Camera depth sets the drawing order, so the camera on the lower object (depth 2)
            // draws after the HUD camera (depth 1). The runner's hudCameraLower gets that
            // GameObject, not its Camera.
            Add<Camera>(lower).depth = 2;
            hero.cameraRunner.hudCamera = camera;
            hero.cameraRunner.hudCameraLower = lower;

            // Fill runs before any field is assigned. HudSystem's array fields left unset here
            // stay empty arrays rather than null, and each array assigned below replaces its empty
            // one.
            HudSystem hud = Fill(New<HudSystem>("Hud System", camera.transform));
            Add<AudioSource>(hud.gameObject);
            hud.hudCamera = camera;
            // Most elements below hang from this pivot (p), which sits inside its own parent
            // object.
            hud.pivot = Obj("Hud Pivot", Obj("Hud Pivot Parent", hud.transform).transform).transform;
            Transform p = hud.pivot;

            // Each of the two charm slots gets four 0.5-second clips, and CharmIdle, the first
            // name, becomes its default clip.
            hud.charmHud = new[] { "Charm 1", "Charm 2" }.Select(n => Clips(Obj(n, p), 0.5f, "CharmIdle", "CharmIdle2", "CharmStart", "CharmStart1").transform).ToArray();
            hud.quotaParent = Clips(Obj("Quota", p), 0.5f, "QuotaLoop", "QuotaStart").transform;
            hud.movementGrids = new Transform[3];
            hud.movementGridsAlert = new GridAlert[3];
            // There are three lanes, indexed 0 to 2 like the lane buttons at the bottom. Each grid
            // starts inactive with a MeshRenderer, and each alert is created inactive with its own
            // SpriteRenderer child.
            for (int i = 0; i < 3; i++)
            {
                GameObject grid = Obj("Lane Grid " + i, p);
                Add<MeshRenderer>(grid);
                grid.SetActive(false);
                hud.movementGrids[i] = grid.transform;
                GridAlert alert = New<GridAlert>("Lane Alert " + i, p, false);
                alert.sprite = New<SpriteRenderer>("Alert Sprite", alert.transform);
                hud.movementGridsAlert[i] = alert;
            }
            GameObject combo = Obj("Combo", p);
            hud.comboText = Label("Combo Text", Obj("Combo Pivot", combo.transform).transform);
            // The combo clips sit on the text itself, inside Combo Pivot, while the Combo object
            // above them starts hidden.
            Clips(hud.comboText.gameObject, 0.3f, "comboanimation", "ComboAdd2");
            combo.SetActive(false);
            hud.scoreText = Label("Score", p, "0");
            hud.bonusMultiplierText = Label("Level Multiplier", p);
            hud.playerLevelText = Label("Player Level", p);
            // Each banner is a prefab holding a NinpoEffect with a title and a subtitle. The intro
            // splash keeps only its GameObject, so its title is reached through GetComponent.
            hud.bossBattleEffectObjectOriginal = Banner("Boss Banner");
            hud.ninpoEffectObjectOriginal = Banner("Ninpo Banner");
            hud.starMissionObjectOriginal = Banner("Star Banner");
            hud.introSplashObject = Banner("Intro Splash").gameObject;
            hud.introSplashObject.GetComponent<NinpoEffect>().mainText.text = "GO!";

            hud.missionCanvas = Obj("Mission", p);
            hud.missionSliderCanvas = Obj("Mission Sliders", p);
            hud.missionEndCanvas = Obj("Mission Done", p);
            Label("Mission Done Text", hud.missionEndCanvas.transform, "ALL STARS");
            hud.missionEndCanvas.SetActive(false);
            MissionIconSet icons = Add<MissionIconSet>(hud.missionCanvas);
            // There is one icon entry per MissionType value, each with a blank sprite named after
            // the value, so a new enum value gets its entry here with no further change.
            icons.icons = System.Enum.GetValues(typeof(MissionType)).Cast<MissionType>().Select(m => new MissionIconData { missionType = m, sprite = BlankSprite(m.ToString()) }).ToArray();
            MissionIcon icon = New<MissionIcon>("Mission Icon", hud.missionCanvas.transform);
            icon.iconSet = icons;
            icon.sprite = Add<SpriteRenderer>(icon.gameObject);
            hud.missionIcons = new[] { icon };
            hud.missionCompleteText = Label("Mission Number", hud.missionCanvas.transform);
            hud.missionText = Label("Mission Name", hud.missionCanvas.transform);
            hud.missionGoalText = Label("Mission Goal", hud.missionCanvas.transform);
            hud.missionSlidersParent = Add<MeshProgressBarParent>(hud.missionSliderCanvas);
            hud.missionSliders = new MeshProgressBar[3];
            hud.missionShuriken = new SpriteRenderer[3];
            hud.missionProgressStars = new GameObject[3];
            // Three star bars all share missionSlidersParent. Each bar has a second renderer for
            // its fill, a star sprite and a progress object, and only the first bar's progress
            // object starts active.
            for (int i = 0; i < 3; i++)
            {
                MeshProgressBar bar = New<MeshProgressBar>("Star Bar " + (i + 1), hud.missionSliderCanvas.transform);
                bar.parent = hud.missionSlidersParent;
                bar.meshRenderer = Add<MeshRenderer>(bar.gameObject);
                bar.meshRenderer2 = New<MeshRenderer>("Star Bar Fill", bar.transform);
                hud.missionSliders[i] = bar;
                hud.missionShuriken[i] = New<SpriteRenderer>("Star " + (i + 1), bar.transform);
                hud.missionProgressStars[i] = Obj("Star Progress " + (i + 1), bar.transform);
                hud.missionProgressStars[i].SetActive(i == 0);
            }

            hud.leaderBoard = Add<LeaderBoard>(Obj("Leader Board", p));
            // The three leader scores to beat, in ascending order: 3000, 8000 and 20000.
            hud.leaderBoard.leaders = new[] { 3000, 8000, 20000 }.Select(s => new LeaderScore { score = s }).ToArray();
            hud.leaderHighscore = Label("Leader", p);
            hud.alertHud = Label("Alert", p);
            hud.buffHudContainer = Add<HudBuffContainer>(Obj("Buffs", p));
            // Each buff in s_Buffs gets a hidden icon with a Buff Level label, paired with its
            // skill and kept in s_Buffs' order.
            hud.buffHudContainer.buffIcons = s_Buffs.Select(b =>
            {
                GameObject go = Obj("Buff " + b, hud.buffHudContainer.transform);
                go.SetActive(false);
                return new HudBuffContainer.BuffIcon { skill = b, icon = go, text = Label("Buff Level", go.transform) };
            }).ToArray();
            Transform charge = Obj("Charge", p).transform;
            hud.chargeBar = New<SpriteRenderer>("Charge Bar", Obj("Charge Scale", charge).transform);
            hud.chargeSpriteFull = Obj("Charge Full", charge);
            hud.chargeSpriteEmpty = Obj("Charge Empty", charge);
            // The skill button starts inactive. Its BoxCollider and AudioSource go on its own
            // object, which is also what useSkillButton holds.
            UseBuffButton skill = New<UseBuffButton>("Use Skill", p, false);
            Add<BoxCollider>(skill.gameObject);
            Add<AudioSource>(skill.gameObject);
            hud.useSkillButton = skill.gameObject;
            hud.useSkillText = Label("Skill Name", skill.transform);
            hud.skipButton = Obj("Skip", p).transform;
            // The HUD keeps no reference to the pause button; the button gets only its
            // BoxCollider.
            Add<BoxCollider>(Add<PauseButton>(Obj("Pause", p)).gameObject);
            // The sakura and key counters each write to a TextMesh on their own object, with
            // ingame set for the run.
            SakuraText sakura = Add<SakuraText>(Obj("Sakura", p));
            sakura.textMesh = Add<TextMesh>(sakura.gameObject);
            sakura.ingame = true;
            KeysText keys = Add<KeysText>(Obj("Keys", p));
            keys.textMesh = Add<TextMesh>(keys.gameObject);
            keys.ingame = true;
            string[] lanes = { "Lane Left", "Lane Middle", "Lane Right" };
            // For i = 0, 1, 2 the buttons sit at x = -3, 0, 3 and depth 5. Each collider is 3
            // wide, so the three boxes meet edge to edge and cover x from -4.5 to 4.5.
            // buttonParameter carries the lane index, and every button both moves and attacks.
            for (int i = 0; i < 3; i++)
            {
                NinjaGuiNewButtons lane = New<NinjaGuiNewButtons>(lanes[i], p);
                lane.buttonParameter = i;
                lane.moveButton = lane.attackButton = true;
                Add<BoxCollider>(lane.gameObject).size = new Vector3(3, 10, 1);
                lane.transform.localPosition = new Vector3((i - 1) * 3, 0, 5);
            }

            // Sound clips are set by field name through reflection. Each name must match a public
            // field of HudSystem; otherwise GetField returns null and SetValue throws.
            foreach (var (field, clip) in new[] { ("audioBuff", "Buff"), ("audioBuffSpeedUp", "Speed Up"), ("audioBuffAutoShuriken", "Auto Shuriken"), ("audioBuffMultiplier", "Multiplier"), ("audioBuffMagnet", "Magnet"), ("audioCollectable", "Ruby"), ("audioCollectable2", "Ruby 2"), ("audioSakura", "Sakura"), ("audioKeys", "Key"), ("audioGift", "Gift") })
                typeof(HudSystem).GetField(field).SetValue(hud, Clip(clip, 0.2f));
            // Two separate pause screens come from the same builder, each its own prefab with its
            // own canvas.
            hud.pauseScreen = PauseScreen("Pause Screen");
            hud.pauseMissionScreen = PauseScreen("Pause Mission Screen");
            return hud;
        }

        /// <summary>A banner prefab with its two texts.</summary>
        static NinpoEffect Banner(string name)
        {
            GameObject prefab = Prefab(name);
            NinpoEffect banner = Add<NinpoEffect>(prefab);
            banner.mainText = Label("Banner Title", prefab.transform);
            banner.secondaryText = Label("Banner Subtitle", prefab.transform);
            return banner;
        }

        /// <summary>The pause screen: the three missions' progress, and Resume, whose countdown brings the run back.</summary>
        static Transform PauseScreen(string name)
        {
            GameObject prefab = Prefab(name);
            // The canvas is a child of the prefab, and every row, button and text below hangs from
            // it, either directly or through the menu.
            Canvas canvas = Canvas("Pause Canvas", prefab.transform);
            MissionPauseScreen screen = Add<MissionPauseScreen>(prefab);
            screen.missionText = Text("Missions Title", canvas.transform);
            // Three rows, named 1 to 3, each get a header, a progress text and a slider, and are
            // stored in that order in missionGui.
            screen.missionGui = Enumerable.Range(1, 3).Select(i =>
            {
                ProgressGui row = Add<ProgressGui>(UiObj("Mission Row " + i, canvas.transform));
                row.headerText = Text("Mission " + i, row.transform);
                row.secondaryText = Text("Mission " + i + " Progress", row.transform);
                row.thisSlider = Slider("Mission " + i + " Bar", row.transform);
                return row;
            }).ToArray();
            ContinueButton resume = Add<ContinueButton>(UiObj("Continue", canvas.transform));
            Add<AudioSource>(resume.gameObject);
            resume.menu = UiObj("Pause Menu", canvas.transform);
            resume.countDown = Image("Count Down", canvas.transform);
            // The countdown sprites and sounds are parallel arrays in the order 1, 2, 3, and each
            // of the three clips is 0.2 seconds long.
            resume.startCountDown = new[] { BlankSprite("1"), BlankSprite("2"), BlankSprite("3") };
            resume.countDownSound = new[] { Clip("1", 0.2f), Clip("2", 0.2f), Clip("3", 0.2f) };
            // Resume's click calls ResumeGame on the ContinueButton. Quit is only a text carrying
            // GotoMenuButton, with no Button attached here.
            OnClick(Button("Resume", resume.menu.transform, "RESUME"), resume.ResumeGame);
            Add<GotoMenuButton>(Text("Quit", resume.menu.transform, "MENU").gameObject);
            return prefab.transform;
        }
    }
}
