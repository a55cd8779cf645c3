// The "[Persistent Objects]" prefab that GameIntroScreen instantiates at boot and keeps across scene loads
// (IntroAPI): the managers (missions, popups, overlays, ads, billing, analytics, sign-in, UI sounds) and the
// transition overlay. The overlays' contents are built in Overlays.cs. Art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static partial class PersistentObjects
    {
        /// <summary>The 16 popups of PopupManager, by field name.</summary>
        static readonly string[] s_Popups =
        {
            "ExitGame", "MissionIsLocked", "MissionUnlocked", "UnlockMission", "NoSakura", "NoRubies", "Bought",
            "StoreNotice", "NewHighscore", "RewardedVideoNotAvailable", "RewardedVideoSuccess", "MissionUnlockedFirstTime",
            "LeveledUpFirstTime", "LeveledUpCharacters", "LeveledUpWeapons", "LeveledUp",
        };

        public static GameObject Build()
        {
            GameObject root = Prefab("IntroAPI");
            IntroAPI api = Add<IntroAPI>(root);
            Canvas canvas = Canvas("Persistent Canvas", root.transform);

            GameObject missions = Obj("Missions", root.transform);
            Add<MissionFullList>(missions).mission = Missions.Build(missions.transform);

            GameObject sounds = Obj("UISoundLibrary", root.transform);
            Add<AudioSource>(sounds);
            UISoundLibrary library = Add<UISoundLibrary>(sounds);
            library.audioDown = Clip("Down", 0.1f);
            library.audioUp = Clip("Up", 0.1f);
            library.audioSwipe = Clip("Swipe", 0.1f);
            library.audioProgress = Clip("Progress", 0.1f);
            library.audioOkay = Clip("Okay", 0.1f);
            library.audioWrong = Clip("Wrong", 0.1f);
            library.audioCancel = Clip("Cancel", 0.1f);
            library.audioClose = Clip("Close", 0.1f);
            library.audioOpen = Clip("Open", 0.1f);

            GameObject popups = Obj("PopupManager", canvas.transform);
            PopupManager popupManager = Add<PopupManager>(popups);
            popupManager.allPopups = new System.Collections.Generic.List<Popup>();
            foreach (string field in s_Popups)
                typeof(PopupManager).GetField(field).SetValue(popupManager, BuildPopup(field, popups.transform));
            OnClick(popupManager.ExitGame.specialButton, api.ExitApp);
            Share share = Add<Share>(popupManager.NewHighscore.gameObject); // the end screen's new best: shared with its own prefix
            share.shareInterface = share.nonShareInterface = new GameObject[0];
            OnClick(Button("NewHighscore Share", popupManager.NewHighscore.transform, "SHARE"), share.HighscoreShareTapped);

            GameObject overlays = Obj("OverlayManager", canvas.transform);
            OverlayManager overlayManager = Add<OverlayManager>(overlays);
            BuildOverlays(overlayManager, overlays.transform);

            GameObject ads = Obj("AdsManager", root.transform);
            Add<AdsManager>(ads);
            GameObject billing = Obj("IAPManager", root.transform);
            Add<IAPManager>(billing);
            billing.GetComponent<IAPBuyables>().inAppPurchaseItems = Store.Products();
            GameObject analytics = Obj("AnalyticsSystem", root.transform);
            Add<AnalyticsSystem>(analytics);
            Analytics(analytics.GetComponent<AnalyticsSystem>());
            GameObject signIn = Obj("GameCenterManager", root.transform);
            Add<GameCenterManager>(signIn);

            api.managers = new[] { missions, sounds, popups, overlays, ads, billing, analytics, signIn };
            api.transitionAnimation = BuildTransition(canvas.transform);
            return root;
        }

        /// <summary>A popup window (hidden): its texts, its icons, its action button and its close button.</summary>
        static Popup BuildPopup(string name, Transform parent)
        {
            Image window = Image("Popup " + name, parent);
            Popup popup = Add<Popup>(window.gameObject);
            popup.topHeader = Text("Header", window.transform, name);
            popup.containerHeader = Text("ContainerHeader", window.transform);
            popup.containerSubheader = Text("ContainerSubheader", window.transform);
            popup.containerDescription = Text("Description", window.transform);
            popup.icon = Image("Icon", window.transform);
            popup.fillerImage = Image("Filler", window.transform);
            popup.specialButton = Button(name + " OK", window.transform, "OK");
            popup.closeButton = Button(name + " Close", window.transform, "Close");
            OnClick(popup.closeButton, popup.Close);
            window.gameObject.SetActive(false);
            return popup;
        }

        /// <summary>
        /// The overlay between scenes: shown by a button that starts a transition, its clip calls
        /// TransitionAnimation.SendMessageUpwards half-way (an animation event, as the clip asset has), and
        /// IntroAPI hides it once the next scene is in.
        /// </summary>
        static TransitionAnimation BuildTransition(Transform parent)
        {
            Image overlay = Image("Transition", parent);
            TransitionAnimation transition = Add<TransitionAnimation>(overlay.gameObject);
            AnimationClip clip = AnimClip("Transition", 1f);
            clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "SendMessageUpwards" });
            Animation animation = Add<Animation>(overlay.gameObject);
            animation.AddClip(clip, clip.name);
            animation.clip = clip;
            overlay.gameObject.SetActive(false);
            return transition;
        }

        /// <summary>One death statistic a cause of death, kept across sessions.</summary>
        static void Analytics(AnalyticsSystem system)
        {
            system.GamePlayStats = new GamePlayStatistics[0];
            var deaths = new System.Collections.Generic.List<PlayerDeathStatistics>();
            foreach (PlayerDeath death in System.Enum.GetValues(typeof(PlayerDeath)))
                if (death != PlayerDeath.None)
                    deaths.Add(new PlayerDeathStatistics { type = death });
            system.PlayerDeathStats = deaths.ToArray();
        }
    }
}
