// The title's mission map and mission window. The map is a road of mission icons (135, 20 apart along z, an area's 15 on a
// tile of their own) that the map camera follows: it frames the newest unlocked mission at the screen's centre, the locked
// ones behind it show higher up. A press on an icon (touch, a few frames, release) opens the mission window, whose Play
// starts the mission through the transition.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class TitleScene
    {
        static MapView BuildMap(Transform canvas, GameMenus menus, GameObject mapCamera, TitleScreenCharacter hero)
        {
            GameObject view = UiObj("Map View", canvas);
            view.SetActive(false);
            // Before MapView on the object: the map is set up when MapView's OnEnable snaps it.
            MissionMapUI map = Add<MissionMapUI>(view);
            MapView mapView = Add<MapView>(view);
            mapView.menuScreen = MenuScreen.MapView;
            mapView.camera = mapCamera;
            map.scrollRect = Add<ScrollRect>(UiObj("Map Scroll", view.transform));
            map.content = map.scrollRect.content = UiObj("Content", map.scrollRect.transform).GetComponent<RectTransform>();
            map.scrollCamera = mapCamera;
            // Above the road (away from the unlaid UI at the origin), looking down at the icon 12 ahead.
            mapCamera.transform.localPosition = new Vector3(-1000, 3, 0);
            mapCamera.transform.localRotation = Quaternion.Euler(Mathf.Atan2(3, 12) * Mathf.Rad2Deg, 0, 0);
            map.titleScreenCharacter = hero;
            map.titleScreenCharacterSpot = Obj("Hero Spot", mapCamera.transform).transform;
            map.titleScreenCharacterSpot.localPosition = new Vector3(2, -3, 10);
            map.spotOffset = 0;
            map.mapName = Text("Area Name", view.transform);
            Add<MissionLevelText>(view).textMesh = Text("Mission Level", view.transform);

            GameObject road = Obj("Mission Road", view.transform);
            road.transform.localPosition = new Vector3(-1000, 0, 0);
            map.missionObjects = new[] { road };
            MissionMaterialSet materials = Add<MissionMaterialSet>(road);
            var types = (MissionType[])System.Enum.GetValues(typeof(MissionType));
            materials.icons = System.Array.ConvertAll(types, t => new MissionMaterialData { missionType = t, material = new Material((Shader)null) { name = t.ToString() } });
            Sprite star = BlankSprite("Star");
            map.mapChecks = new Transform[9];
            map.mapTiles = new GameObject[9];
            for (int area = 0; area < 9; area++)
            {
                map.mapChecks[area] = Obj(MissionWindow.GetAreaName(area), road.transform).transform;
                map.mapChecks[area].localPosition = new Vector3(0, 0, 300 * area - 20);
                map.mapTiles[area] = Obj("Tile " + (area + 1), road.transform);
            }
            map.levelIcons = new MissionLevelIcon[Missions.Count];
            for (int id = 1; id <= Missions.Count; id++)
            {
                GameObject go = Obj("Icon " + id, map.mapTiles[(id - 1) / 15].transform);
                go.transform.localPosition = new Vector3(0, 0, 20 * (id - 1));
                Add<BoxCollider>(go).size = new Vector3(2, 2, 0.2f);
                MissionLevelIcon icon = Add<MissionLevelIcon>(go);
                icon.missionSettings = MissionFullList.Instance.mission[id - 1];
                icon.missionIcon = Add<MissionIcon>(go);
                icon.missionIcon.materialSet = materials;
                icon.missionIcon.mesh = Add<MeshRenderer>(go);
                icon.buttonTextMesh = Add<TextMesh>(go);
                icon.starRequirementTextMesh = Add<TextMesh>(Obj("Icon " + id + " Needs", go.transform));
                icon.enableWhenLocked = new[] { icon.starRequirementTextMesh.gameObject };
                icon.disableWhenLocked = new[] { Stars(icon, go.transform, star) };
                icon.unplayedEffect = Obj("New", go.transform);
                icon.unplayedEffect.SetActive(false);
                Add<MissionLevelIconButton>(go).missionLevelIcon = icon;
                // The finger lifted from the icon is the map's release, which lets a short press open it.
                Add<MapScroller>(go);
                GameMenusNavigation nav = Add<GameMenusNavigation>(go);
                nav.gameMenus = menus;
                nav.menuScreenToOpen = MenuScreen.MissionView;
                map.levelIcons[id - 1] = icon;
            }

            Button top = Button("Top", view.transform, "Newest");
            GotoTopMapButton gotoTop = Add<GotoTopMapButton>(top.gameObject);
            gotoTop.missionMapUI = map;
            gotoTop.button = Add<CanvasGroup>(top.gameObject);
            Add<TapToTop>(top.gameObject);
            OnClick(top, map.GotoNewestLevel);

            // The unlocked missions' list: copies of an (unlocked) icon template, made when the map first shows.
            MissionPanelList list = Add<MissionPanelList>(UiObj("Unlocked Missions", view.transform));
            list.missionIconSet = Add<MissionLevelIcon>(UiObj("Unlocked Mission", list.transform));
            list.missionIconSet.unlocked = true;
            list.missionIconSet.disableWhenLocked = list.missionIconSet.enableWhenLocked = new GameObject[0];
            list.missionIconSet.missionIcon = WindowIcon("Unlocked Mission Icon", list.missionIconSet.transform);
            Stars(list.missionIconSet, list.missionIconSet.transform, star);
            list.missionIconSet.gameObject.SetActive(false);
            return mapView;
        }

        static GameObject Stars(MissionLevelIcon icon, Transform parent, Sprite acquired)
        {
            GameObject stars = Obj("Stars", parent);
            icon.acquiredStar = acquired;
            icon.renderStars = new SpriteRenderer[3];
            for (int i = 0; i < 3; i++) icon.renderStars[i] = Add<SpriteRenderer>(Obj("Star " + (i + 1), stars.transform));
            return stars;
        }

        /// <summary>A UI mission icon: an image whose sprite follows the mission's type.</summary>
        static MissionIcon WindowIcon(string name, Transform parent)
        {
            MissionIcon icon = Add<MissionIcon>(UiObj(name, parent));
            icon.image = Add<Image>(icon.gameObject);
            icon.iconSet = Add<MissionIconSet>(icon.gameObject);
            var types = (MissionType[])System.Enum.GetValues(typeof(MissionType));
            icon.iconSet.icons = System.Array.ConvertAll(types, t => new MissionIconData { missionType = t, sprite = BlankSprite(t.ToString()) });
            return icon;
        }

        /// <summary>The mission window: the mission's area, goals, high score and star sliders; Skip (5,000 rubies) and Play.</summary>
        static MissionView BuildMissionView(Transform canvas, GameMenus menus)
        {
            GameObject panel = UiObj("Mission View", canvas);
            panel.SetActive(false);
            MissionView view = Add<MissionView>(panel);
            view.menuScreen = MenuScreen.MissionView;
            view.camera = Obj("Mission Camera");
            Add<Camera>(view.camera);
            view.camera.SetActive(false);
            view.pivot = Add<TitleScreenPivot>(Obj("Mission Pivot"));
            view.pivot.position = new Vector3(0, 5, -20);

            MissionWindow window = Add<MissionWindow>(UiObj("Mission Window", panel.transform));
            menus.missionWindow = window;
            Transform w = window.transform;
            window.textLevelArea = Text("Area", w);
            window.textMissionLevel = Text("Mission", w);
            window.textHighscore = Text("Highscore", w);
            window.textMissionMain = Text("Goal", w);
            window.textMissionSecondary = Text("Goal Detail", w);
            window.textMissionSpecial = Text("Special", w);
            window.imageMission = WindowIcon("Mission Icon", w);
            window.textStars = new Text[3];
            window.sliderStars = new Slider[3];
            for (int i = 0; i < 3; i++)
            {
                window.textStars[i] = Text("Star Goal " + (i + 1), w);
                window.sliderStars[i] = Slider("Star " + (i + 1), w);
            }
            Button skip = Button("Skip", w, "", out window.skipButtonText);
            window.skipButton = skip.gameObject;
            OnClick(skip, window.SkipMission);

            Button play = Button("Play", w, "Play");
            MissionPlay missionPlay = Add<MissionPlay>(play.gameObject);
            OnClick(play, missionPlay.SetTransition);
            // Its loading bar: a cutoff that follows the finger across the screen.
            Add<LoadingButton>(play.gameObject).sprite = play.image;
            Nav("Back", w, menus, MenuScreen.MapView);
            return view;
        }
    }
}
