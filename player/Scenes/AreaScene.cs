// "Area 1" ... "Area 9" (build indexes 8 to 16), the area scenes that the run loads additively
// (AdditiveLoadSystem.GetAreaWithChapter). An empty shell for now: issue 5 (the run) fills it.
using static Player.SceneKit;

namespace Player
{
    public static class AreaScene
    {
        public static void Build(int area)
        {
            Obj("Area " + area);
        }
    }
}
