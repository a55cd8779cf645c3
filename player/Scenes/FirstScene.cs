// "First Scene" (build index 1), where the expansion-file check goes on to: the boot (GameIntroScreen, IntroAPI).
// An empty shell for now: issue 2's boot job (its job 2) fills it.
using static Player.SceneKit;

namespace Player
{
    public static class FirstScene
    {
        public static void Build()
        {
            Obj("First Scene");
        }
    }
}
