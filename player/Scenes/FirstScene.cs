// "First Scene" (build index 1), where the expansion-file check goes on: GameIntroScreen boots the game with the
// persistent objects (PersistentObjects.cs), the logo intro of a first launch and the character loader.
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class FirstScene
    {
        public static void Build()
        {
            MainCamera();
            GameObject intro = Obj("GameIntroScreen");
            CharacterLoader loader = Add<CharacterLoader>(intro);
            GameIntroScreen screen = Add<GameIntroScreen>(intro);
            screen.characterLoader = loader;
            screen.introAPI = PersistentObjects.Build();
            screen.logoIntro = LogoIntro();
        }

        /// <summary>The logo intro of a first launch: a canvas with the logo, shown for its time.</summary>
        static GameObject LogoIntro()
        {
            GameObject prefab = Prefab("LogoIntro");
            Canvas canvas = Canvas("Logo Canvas", prefab.transform);
            LoadingIntro intro = Add<LoadingIntro>(prefab);
            intro.logo = Text("Logo", canvas.transform, "LOGO").gameObject;
            intro.logo.SetActive(false);
            return prefab;
        }
    }
}
