// "Download OBB" (build index 7), the boot scene: the expansion-file check (src/DownloadOBB.cs). A camera and a
// canvas whose "DownloadOBB" object carries the check, wired as its fields expect; the art is blank.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class BootScene
    {
        public static void Build()
        {
            Camera camera = MainCamera();
            Canvas canvas = Canvas();
            EventSystem();

            // The downloader's window, which Awake hides and Start shows: the message, the progress bar and the buttons.
            Image panel = Image("DownloaderUI", canvas.transform);
            Text message = Text("Message", panel.transform);
            Slider loading = Slider("Loading", panel.transform);
            GameObject buttons = UiObj("ButtonPanel", panel.transform);
            Button yes = Button("Yes", buttons.transform, "Yes", out Text yesLabel);
            Button no = Button("No", buttons.transform, "No", out Text noLabel);
            // Both buttons start hidden: CheckOBBStatus shows the ones each outcome offers (only "No" when there
            // is no external storage, which it shows without touching the button panel).
            yes.gameObject.SetActive(false);
            no.gameObject.SetActive(false);

            // Awake wires the buttons' clicks itself (Download, ExitApplication).
            DownloadOBB obb = Add<DownloadOBB>(UiObj("DownloadOBB", canvas.transform));
            obb.downloaderUI = panel.gameObject;
            obb.buttonPanel = buttons;
            obb.text = message;
            obb.loadingObject = loading;
            obb.confirmButton = yes;
            obb.confirmButtonText = yesLabel;
            obb.exitButton = no;
            obb.exitButtonText = noLabel;
            obb.mCancelCam = camera;
        }
    }
}
