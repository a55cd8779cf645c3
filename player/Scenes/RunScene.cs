// The run scenes: "Encampment" (build index 2, the first-play run and chapter 1's run scene) and "Additive Load System
// Chapter 1..3" (4, 5, 6), one builder for all, by chapter: the hero's rig (RunnerHero, its model and costume, the
// cameras, the effect pools), the HUD (RunScene.Hud.cs), TileCanvas with the pickups, the enemy spawners and their
// spawn folders (RunScene.Spawns.cs), the chapter's boss (RunScene.Boss.cs), the pause, revive, slot-machine and end
// objects, the first-play tutorial (RunScene.Tutorial.cs) and the area loader. Art and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        public static void Build(string sceneName, int chapter)
        {
            // The rig first: the model dresses itself in its Awake, before the area loader puts the rig away.
            RunnerHero hero = Hero();
            hero.hudSystem = Hud(hero);
            hero.tileCanvas = Tiles();
            hero.spawners = Spawners().transform;
            Boss(hero, chapter);
            Screens(hero);
            Tutorial(hero, chapter);
            GameObject loader = Obj("Additive Load System");
            AdditiveLoadSystem load = Add<AdditiveLoadSystem>(loader);
            load.chapterNumber = chapter - 1;
        }

        // ---- helpers ----

        /// <summary>The component on a new object (inactive if asked).</summary>
        static T New<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            GameObject go = Obj(name, parent);
            go.SetActive(active);
            return Add<T>(go);
        }

        static TextMesh Label(string name, Transform parent, string text = "")
        {
            TextMesh t = New<TextMesh>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>A legacy Animation with a clip of that length under each name; the first is its default clip.</summary>
        static Animation Clips(GameObject go, float length, params string[] names)
        {
            Animation a = go.GetComponent<Animation>() ?? Add<Animation>(go);
            foreach (string n in names) a.AddClip(AnimClip(n, length), n);
            if (names.Length > 0) a.clip = a.GetClip(names[0]);
            return a;
        }

        /// <summary>Empty arrays where a script's public array fields are unset, as the inspector serializes them.</summary>
        static T Fill<T>(T c) where T : Component
        {
            foreach (var f in c.GetType().GetFields().Where(f => f.FieldType.IsArray && f.GetValue(c) == null))
                f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            return c;
        }

        static SpawnableData Pool(GameObject prefab, int limit) { return new SpawnableData { spawnObject = prefab, spawnLimit = limit }; }

        // ---- the hero ----

        static RunnerHero Hero()
        {
            GameObject rig = Obj("Hero Rig");
            RunnerHero hero = New<RunnerHero>("Runner Hero", rig.transform);
            Add<AudioSource>(hero.gameObject);
            Transform t = hero.transform;

            // The model rides at hip height over the route; its trigger reaches down to the ground (where pickups, traps
            // and enemies stand, and where the magnet pulls rubies: 3 below the model).
            GameObject model = Obj("Model", t);
            model.transform.localPosition = new Vector3(0, 3, 0);
            MainCharacterModel character = Add<MainCharacterModel>(model);
            character.costumes = Costumes.Build();
            character.weapons = Costumes.WeaponSets().Select(w => w.gameObject).ToArray();
            character.soundLibrary = Fill(Add<PlayerSoundLibrary>(model));
            character.soundLibrary.hitConfirm = new[] { Clip("Hit Confirm", 0.3f) };
            BoxCollider body = Add<BoxCollider>(model);
            body.isTrigger = true;
            body.size = new Vector3(1f, 3f, 1f);
            body.center = new Vector3(0, -1.5f, 0);
            Add<Rigidbody>(model).isKinematic = true;
            hero.playerModel = character;

            CameraRunner3DSystem runner = New<CameraRunner3DSystem>("Camera Pivot", t);
            hero.cameraRunner = runner;
            hero.cameraPivot = runner.transform;
            hero.mainCamera = MainCamera("Main Camera", runner.transform);
            hero.mainCamera.transform.localPosition = new Vector3(0, 6, -10);
            hero.mainCamera.transform.localRotation = Quaternion.Euler(15, 0, 0);

            hero.slashHitBox = Obj("Slash Hit Box", t).transform;
            hero.slashHitBox.gameObject.SetActive(false);
            hero.cantAttackBalloon = Obj("Cant Attack Balloon", t).transform;
            hero.cantAttackBalloon.gameObject.SetActive(false);
            hero.scoreTextPopup = Label("Bonus Popup", t);
            hero.scoreTextPopup.gameObject.SetActive(false);
            GameObject popup = Prefab("Score Popup");
            Add<TextMesh>(popup);
            hero.scorePopup = Add<ScorePopup>(popup);
            hero.slashEffect = Obj("Slash Effect", t);
            Clips(New<SlashParticle>("Slash", hero.slashEffect.transform).gameObject, 0.3f, "Slash");
            hero.slashEffect.SetActive(false);
            New<AttackDustParticle>("Attack Dust", t, false);
            New<AttackSparkParticle>("Attack Spark", t, false);

            hero.alertBalloons = Pool(AlertBalloonPrefab(), 6);
            GameObject shuriken = Prefab("Shuriken");
            Shuriken s = Add<Shuriken>(shuriken);
            Add<Rigidbody>(shuriken).isKinematic = true;
            s.shurikenMesh = Obj("Shuriken Mesh", shuriken.transform).transform;
            s.trailParticle = Add<ScarfSystem>(Obj("Trail", shuriken.transform));
            s.trailParticle.joints = new[] { s.trailParticle.transform, Obj("Trail End", s.trailParticle.transform).transform };
            s.shurikenHit = Clip("Shuriken Hit", 0.2f);
            hero.shurikens = Pool(shuriken, 3);
            hero.smashEffects = Pool(Prefab("Smash Effect"), 2);
            hero.skillEffects = Pool(Prefab("Pickup Effect"), 4);
            hero.impactEffects = Pool(Prefab("Impact Effect"), 2);
            hero.spotAudioListeners = Enumerable.Range(1, 4).Select(i =>
            {
                SpotAudioListener l = New<SpotAudioListener>("Spot Audio " + i);
                Add<AudioSource>(l.gameObject);
                return l;
            }).ToArray();
            GameObject sudden = Prefab("Sudden Load Screen");
            Add<SuddenLoadScreen>(sudden);
            Label("Loading", sudden.transform, "LOADING");
            hero.suddenLoadScreen = sudden.GetComponent<SuddenLoadScreen>();
            return hero;
        }

        /// <summary>A warning balloon with one icon a state it shows.</summary>
        static GameObject AlertBalloonPrefab()
        {
            GameObject prefab = Prefab("Alert Balloon");
            AlertBalloon balloon = Add<AlertBalloon>(prefab);
            AlertState[] states = { AlertState.None, AlertState.JumpAnywhere, AlertState.SlideAnywhere, AlertState.Attack, AlertState.Avoid };
            balloon.icons = states.Select(st => new AlertBalloon.StateIcon { state = st, icon = Obj("Icon " + st, prefab.transform) }).ToArray();
            return prefab;
        }

        /// <summary>A step of the run's intro: its clip calls EndIntro at its end, as the intro's animation event does.</summary>
        static GameObject Intro(string name, float length, GameObject next)
        {
            RunnerIntro intro = New<RunnerIntro>(name, null, false);
            intro.nextIntro = next;
            intro.SFXSound = new AudioSource[0];
            Clips(intro.gameObject, length, name).clip.AddEvent(new AnimationEvent { time = length, functionName = "EndIntro" });
            Label(name + " Text", intro.transform, name == "Run Intro" ? "READY" : "RUN!");
            return intro.gameObject;
        }
    }
}
