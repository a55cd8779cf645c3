// "Diorama" (build index 3), the diorama gallery that ClickToDiorama loads. An empty shell for now: issue 3
// (its diorama job) fills it.
using static Player.SceneKit;

namespace Player
{
    public static class DioramaScene
    {
        public static void Build()
        {
            Obj("Diorama");
        }
    }
}
