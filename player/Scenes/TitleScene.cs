// "Title Screen" (build index 0), the menu. An empty shell for now: issue 3 (title screen, equipment and shops)
// fills it.
using static Player.SceneKit;

namespace Player
{
    public static class TitleScene
    {
        public static void Build()
        {
            Obj("Title Screen");
        }
    }
}
