// The build's scene list, as the editor's Build Settings would hold it: each scene's build index, its name and
// the code that creates its objects (player/Scenes/).
using UnityEngine.Headless;

namespace Player
{
    public static class BuildSettings
    {
        /// <summary>The scene the phone opens first (build index 7): it checks for the expansion file.</summary>
        public const string BootScene = "Download OBB";

        /// <summary>Registers every scene of the build with the engine.</summary>
        public static void Register()
        {
            // The assets that the game loads from Resources.
            Store.RegisterItems();
            // LoadingScreen.LoadScene(0) is the menu.
            Engine.RegisterScene(0, "Title Screen", TitleScene.Build);
            // DownloadOBB loads it by name; GameIntroScreen and IntroAPI run there.
            Engine.RegisterScene(1, "First Scene", FirstScene.Build);
            // GameIntroScreen loads 2 on a first launch: the first-play run, also chapter 1's run scene.
            Engine.RegisterScene(2, "Encampment", () => RunScene.Build("Encampment", 1));
            // ClickToDiorama loads 3.
            Engine.RegisterScene(3, "Diorama", DioramaScene.Build);
            // MissionPlay loads 4, 5 and 6 for the chapters.
            for (int chapter = 1; chapter <= 3; chapter++)
            {
                string name = "Additive Load System Chapter " + chapter;
                int c = chapter;
                Engine.RegisterScene(3 + chapter, name, () => RunScene.Build(name, c));
            }
            Engine.RegisterScene(7, BootScene, Player.BootScene.Build);
            // The area scenes that the run loads additively (AdditiveLoadSystem.GetAreaWithChapter).
            for (int area = 1; area <= 9; area++)
            {
                int a = area;
                Engine.RegisterScene(7 + area, "Area " + area, () => AreaScene.Build(a));
            }
        }
    }
}
