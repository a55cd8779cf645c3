// The first play. Area 1 holds the intro: its tile (TileLoopIntro, which the area's tile set takes while the
// tutorial is on) and, shown only on the first play, the failsafe that shows the intro's steps (RunnerIntro) and that
// tile once the area is in; the last step brings the hero in. Chapter 1's run scenes hold the tutorial, which the HUD
// shows in a tutorial run: a step a move, a slash quota, a timed step and the end, which ends the first play.
using System.Linq;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static partial class RunScene
    {
        /// <summary>Area 1's part: the intro tile and the first play's intro.</summary>
        public static void TutorialIntro(Transform area)
        {
            TileLoopIntro tile = New<TileLoopIntro>("Tutorial Intro", area, false);
            tile.flipType = TileLoop.FlipType.NoFlip;
            tile.tilePivot = New<PivotContainer>("Pivots", tile.transform);
            tile.tilePivot.pivots = Enumerable.Range(0, 5).Select(i =>
            {
                Transform pivot = Obj("OnrailPivot" + i.ToString("D3"), tile.tilePivot.transform).transform;
                pivot.localPosition = new Vector3(0, 0, i * 10);
                return pivot;
            }).ToList();
            TutorialIntroFailsafe failsafe = New<TutorialIntroFailsafe>("Intro Failsafe", area, false);
            failsafe.introStart = Intro("Run Intro", 2f, Intro("Run Go", 1f, null));
            failsafe.tile = tile.gameObject;
            New<ShowOnlyOnFirstPlay>("First Play", area).obj = failsafe.gameObject;
        }

        /// <summary>The tutorial (chapter 1): its steps, its move list and the spawners it runs in order.</summary>
        static void Tutorial(RunnerHero hero, int chapter)
        {
            if (chapter != 1) return;
            HudSystem hud = hero.hudSystem;
            Transform canvas = Canvas("Tutorial").transform;
            canvas.gameObject.SetActive(false);
            Text("Moves", hero.moveList.transform, "Swipe left or right: change lane. Up: jump. Down: slide. Tap: slash.");
            hud.tutorialEnable = new[] { canvas, hero.moveList.transform };
            hud.tutorialDisable = new[] { hud.scoreText.transform };

            TutorialObject done = Step("Tutorial Done", canvas, TutorialAction.None, "Well done! The path is yours.", null);
            DestroyInSeconds end = Add<DestroyInSeconds>(done.gameObject);
            end.tutorialParent = done;
            end.seconds = 2f;
            TutorialObject ready = Step("Tutorial Ready", canvas, TutorialAction.None, "Now keep running!", done);
            Add<TutorialTimer>(ready.gameObject).tutorialParent = ready;
            TutorialObject slash = Step("Tutorial Slash", canvas, TutorialAction.None, "Tap to slash the enemy in your lane", ready);
            TutorialQuota quota = Add<TutorialQuota>(slash.gameObject);
            quota.tutorialParent = slash;
            quota.quotaEnd = 3;
            quota.tutorialCondition = TutorialCondition.TapTutorial;
            quota.quotaText = Text("Quota", slash.transform);
            TutorialObject next = slash;
            foreach (var (action, text) in new[] { (TutorialAction.Slide, "Swipe down to slide"), (TutorialAction.Jump, "Swipe up to jump"),
                (TutorialAction.MoveRight, "Swipe right to go back"), (TutorialAction.MoveLeft, "Swipe left to change lane") })
                next = Step("Tutorial " + action, canvas, action, text, next);
            TutorialObject welcome = Step("Tutorial Welcome", canvas, TutorialAction.None, "Welcome, young ninja!", next);
            welcome.gameObject.SetActive(true);
            TutorialSplash splash = Add<TutorialSplash>(welcome.gameObject);
            UnityEngine.UI.Button ok = Button("OK", welcome.transform, "OK");
            OnClick(ok, welcome.FinishTutorial);
            OnClick(ok, splash.EndSplash);

            // Enemies one at a time in the middle lane, where the move steps leave the hero.
            TutorialSpawnersQueue queue = Add<TutorialSpawnersQueue>(Obj("Tutorial Spawners"));
            RunnerEnemySpawner mooks = Add<RunnerEnemySpawner>(Obj("Tutorial Mooks", queue.transform));
            mooks.levelSettings = new LevelSettings { genericEnemies = false, doodads = false, buffs = false };
            mooks.enemySpawn = new[] { Wave(Pool(Enemy("Tutorial Mook", false), 2), EnemySpawn.SpawnPosition.Middle, 10, 2.5f) };
            queue.tutorialQueue = new[] { mooks.transform };
        }

        static TutorialObject Step(string name, Transform parent, TutorialAction action, string text, TutorialObject next)
        {
            TutorialObject step = New<TutorialObject>(name, parent, false);
            step.tutorialAction = action;
            step.nextTutorial = next == null ? null : next.gameObject;
            Text(name + " Text", step.transform, text);
            return step;
        }
    }
}
