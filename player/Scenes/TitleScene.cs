// "Title Screen" (build index 0), the menu. The 3D title world: the hero's preview (TitleScreen, TitleScreenCharacter, the
// weapon rack) and the category slider, whose buttons turn the camera to the dojo, the shop, the shrine or the map corner.
// The menus' canvas: GameMenus over the mission map and mission window (TitleScene.Map.cs) and the customize views
// (TitleScene.Shop.cs), with the buttons to the persistent overlays. Art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class TitleScene
    {
        static readonly string[] s_Categories = { "Dojo", "Shop", "Shrine", "Map" };

        public static void Build()
        {
            // Built first so that it is Camera.main (whose ray the touches follow) while the map shows.
            GameObject mapCamera = Obj("Map Camera");
            mapCamera.tag = "MainCamera";
            Add<Camera>(mapCamera);
            mapCamera.SetActive(false);
            TitleScreenMainCameraPivot pivot = Add<TitleScreenMainCameraPivot>(Obj("Main Camera Pivot"));
            Camera camera = MainCamera("Main Camera", pivot.transform);
            // First of Camera.allCameras, which GuiSlideable casts from.
            camera.depth = -1;
            EventSystem();

            // TitleScreen hides its own object on its first frame, before its intro clip could send AllowSkip: the scene
            // keeps allowSkip set, which the category slider waits for.
            GameObject titleObject = Obj("TitleScreen");
            TitleScreen title = Add<TitleScreen>(titleObject);
            Add<Animation>(titleObject).clip = AnimClip("Title Intro", 1f);
            title.allowSkip = true;
            title.hideAtFirst = new GameObject[0];
            title.hideOnIntro = new GameObject[0];
            title.cameraForStore = camera;

            GameObject heroObject = Obj("Hero");
            TitleScreenCharacter hero = Add<TitleScreenCharacter>(heroObject);
            hero.music = Add<AudioSource>(heroObject);
            hero.music.clip = Clip("Title Music", 60f);
            hero.music.loop = true;
            hero.controller = new RuntimeAnimatorController();
            hero.costumeSource = System.Array.ConvertAll(Costumes.Build(), c => c.gameObject);
            hero.scarf = Obj("Scarf", heroObject.transform);
            hero.weapon = Obj("Sheathed Weapon", heroObject.transform);
            TitleScreenWeaponPreview rack = Add<TitleScreenWeaponPreview>(Obj("Weapon Rack", heroObject.transform));
            rack.weaponSetsSource = Costumes.WeaponSets();
            rack.titleScreenCharacter = hero;
            hero.titleScreenWeaponPreview = rack;
            title.character = hero;
            title.titleScreenWeaponPreview = rack;

            Transform[] corners = Categories(out MenuCategorySliderSystem slider);
            Dojo(corners[0]);
            Shrine(corners[2]);
            Solid<TitleScreenQuickPlay>("Quick Play", corners[3], Vector3.zero).skipTutorial = true;

            Canvas canvas = Canvas("Menu Canvas");
            GameMenus menus = Add<GameMenus>(canvas.gameObject);
            title.mainGameMenu = menus;
            menus.menuScreenToOpen = MenuScreen.MapView;
            GameObject customize = Menu("Customize View", canvas.transform, MenuScreen.CustomizeView);
            Nav("Characters", customize.transform, menus, MenuScreen.CustomizeCharacterView);
            Nav("Weapons", customize.transform, menus, MenuScreen.CustomizeWeaponView);
            Nav("Upgrades", customize.transform, menus, MenuScreen.CustomizeSkillsView);
            Nav("Back", customize.transform, menus, MenuScreen.MapView);
            menus.menus = new[]
            {
                BuildMap(canvas.transform, menus, mapCamera, hero), BuildMissionView(canvas.transform, menus), customize.GetComponent<Menu>(),
                CharacterShop(canvas.transform, menus, corners[1]), WeaponShop(canvas.transform, menus, rack), Upgrades(canvas.transform, menus),
            };
            Hud(canvas.transform, menus, slider);
        }

        /// <summary>The category slider's buttons and their corners (a camera pose each; only the current one shows).</summary>
        static Transform[] Categories(out MenuCategorySliderSystem slider)
        {
            GameObject strip = Obj("Category Slider");
            slider = Add<MenuCategorySliderSystem>(strip);
            slider.currentSlider = 3;
            slider.sliderButton = new MenuCategorySliderButton[s_Categories.Length];
            var corners = new Transform[s_Categories.Length];
            for (int i = 0; i < s_Categories.Length; i++)
            {
                GameObject corner = Obj(s_Categories[i]);
                corner.transform.position = new Vector3(100 * (i + 1), 0, 0);
                TitleScreenPivot pose = Add<TitleScreenPivot>(corner);
                pose.position = corner.transform.position + new Vector3(0, 0, -10);
                corner.SetActive(i == slider.currentSlider);
                MenuCategorySliderButton button = Solid<MenuCategorySliderButton>("Category " + s_Categories[i], strip.transform, new Vector3(3 * i, -40, 0));
                Add<SpriteRenderer>(button.gameObject).sprite = BlankSprite(s_Categories[i]);
                button.currentId = i;
                button.isShop = i == 1;
                button.pivotTransform = pose;
                slider.sliderButton[i] = button;
                corners[i] = corner.transform;
            }
            return corners;
        }

        /// <summary>The dojo: the skill pick, the stage pick and the sliding scroll of the old title menu.</summary>
        static void Dojo(Transform corner)
        {
            var skills = new[] { CharacterSkill.All, CharacterSkill.Shuriken, CharacterSkill.HorizontalSlash, CharacterSkill.Counter };
            for (int i = 0; i < skills.Length; i++)
                Solid<TitleScreenSkill>("Skill " + skills[i], corner, new Vector3(-4 + 2 * i, 4, 0)).skillButton = skills[i];
            Label<TitleScreenSkillDescription>("Skill Description", corner);
            TitleScreenMap stage = Solid<TitleScreenMap>("Stage Encampment", corner, new Vector3(-4, -4, 0));
            Add<MeshRenderer>(stage.gameObject);
            stage.confirmParticle = Add<ParticleSystem>(Obj("Confirm Particle", Obj("Confirm", corner).transform));
            stage.confirmParticle.playOnAwake = false;
            Label<TitleScreenMapName>("Stage Name", corner);
            Label<TitleScreenMapDescription>("Stage Description", corner);
            Solid<TutorialPlay>("Tutorial", corner, new Vector3(4, -4, 0));
            GuiSlideable scroll = Solid<GuiSlideable>("Scroll Panel", corner, Vector3.zero);
            scroll.GetComponent<BoxCollider>().size = new Vector3(4, 9, 0.2f);
            scroll.interfaceGui = Obj("Scroll Content", scroll.transform).transform;
            scroll.guiStart = Obj("Scroll Start", scroll.transform).transform;
            scroll.guiEnd = Obj("Scroll End", scroll.transform).transform;
            scroll.guiEnd.localPosition = new Vector3(0, -6, 0);
            scroll.slideParticle = Add<ParticleSystem>(Obj("Slide Particle", scroll.transform));
        }

        /// <summary>The shrine: the diorama gallery's entrances, its thumbnail following the latest stage bought.</summary>
        static void Shrine(Transform corner)
        {
            TapToPlayButton play = Solid<TapToPlayButton>("Tap To Play", corner, Vector3.zero);
            play.image = Image("Stage Thumbnail", play.transform);
            play.stagePlayButtons = new BuyButtonStore[3];
            play.thumbnails = new Sprite[3];
            for (int i = 0; i < 3; i++)
            {
                play.stagePlayButtons[i] = Add<BuyButtonStore>(Obj("Stage " + (i + 1), corner));
                play.stagePlayButtons[i].awardId = i;
                play.thumbnails[i] = BlankSprite("Stage " + (i + 1));
            }
            Solid<ClickToDiorama>("Diorama Gallery", corner, new Vector3(3, 0, 0));
        }

        /// <summary>What the title always shows: the buttons to the customize views and the overlays, the links and a tip.</summary>
        static void Hud(Transform canvas, GameMenus menus, MenuCategorySliderSystem slider)
        {
            GameObject hud = UiObj("Title Buttons", canvas);
            Nav("Customize", hud.transform, menus, MenuScreen.CustomizeView);
            PersistentObjects.OverlayButton("Settings", hud.transform, OverlayMenu.Settings, true);
            PersistentObjects.OverlayButton("Store", hud.transform, OverlayMenu.Premium, true);
            Button board = Button("Leaderboards", hud.transform, "Leaderboards");
            ShowGameCenterDash dash = Add<ShowGameCenterDash>(board.gameObject);
            dash.icon = board.image;
            dash.apple = dash.google = dash.amazon = BlankSprite("Play Games");
            OnClick(board, dash.ShowGameCenter);
            Button more = Button("More Games", hud.transform, "More Games");
            OnClick(more, Add<MoreGames>(more.gameObject).OpenMoreGames);
            OnClick(Button("Previous Category", hud.transform, "<"), slider.ChangePosition, -1);
            OnClick(Button("Next Category", hud.transform, ">"), slider.ChangePosition, 1);
            Add<BoxCollider>(Add<VisitFacebookButton>(Image("Facebook", hud.transform).gameObject).gameObject);
            Add<BoxCollider>(Add<VisitTwitterButton>(Image("Twitter", hud.transform).gameObject).gameObject);
            GameObject tips = UiObj("Tip Panel", hud.transform);
            TipPanel panel = Add<TipPanel>(tips);
            panel.titleScreen = true;
            panel.playerDeath = Text("Tip Header", tips.transform);
            panel.gameTip = Text("Tip", tips.transform);
            panel.database = Add<TipDatabase>(tips);
            // One tip a category (the categories are indexed by cause of death).
            foreach (System.Reflection.FieldInfo f in typeof(TipDatabase).GetFields())
                if (f.FieldType == typeof(GameTip[]))
                    f.SetValue(panel.database, new[] { new GameTip { tip = "Tip: " + f.Name.Substring("gameTip".Length) + " - keep moving and watch the lanes" } });
        }

        // ---- helpers ----

        /// <summary>A 3D object with a box collider (for OnMouse*) and the component T, at a local position.</summary>
        static T Solid<T>(string name, Transform parent, Vector3 position) where T : Component
        {
            GameObject go = Obj(name, parent);
            go.transform.localPosition = position;
            Add<BoxCollider>(go);
            return Add<T>(go);
        }

        /// <summary>A 3D text (TextMesh) that the component T writes.</summary>
        static void Label<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Obj(name, parent);
            Add<TextMesh>(go);
            Add<T>(go);
        }

        /// <summary>A menu panel of GameMenus (hidden until opened); it slides in as it opens.</summary>
        static GameObject Menu(string name, Transform parent, MenuScreen screen)
        {
            GameObject panel = UiObj(name, parent);
            Add<MenuTransition>(panel).offset = new Vector3(0, -20, 0);
            Add<Menu>(panel).menuScreen = screen;
            panel.SetActive(false);
            return panel;
        }

        /// <summary>A button that opens a menu through GameMenusNavigation.</summary>
        static Button Nav(string name, Transform parent, GameMenus menus, MenuScreen screen)
        {
            Button b = Button(name, parent, name);
            GameMenusNavigation nav = Add<GameMenusNavigation>(b.gameObject);
            nav.gameMenus = menus;
            nav.menuScreenToOpen = screen;
            OnClick(b, nav.OpenMenu);
            return b;
        }
    }
}
