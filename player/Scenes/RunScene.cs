// The run scenes: "Encampment" (build index 2, the first-play run and chapter 1's run scene) and
// "Additive Load System Chapter 1..3" (4, 5, 6), one builder for all, by chapter. An empty shell for now:
// issue 5 (the run) fills it, issue 6 adds the bosses and the first-play tutorial.
using static Player.SceneKit;

namespace Player
{
    public static class RunScene
    {
        public static void Build(string sceneName, int chapter)
        {
            Obj(sceneName);
        }
    }
}
