// "Diorama" (build index 3), the diorama gallery that ClickToDiorama loads: AwardCamera orbits the selected diorama (its
// camera a child), Next/Previous step through them, Buy sells a locked one for sakura, Back returns to the menu.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class DioramaScene
    {
        /// <summary>
        /// The dioramas' titles in display order; their count, 4, sets how many diorama objects and
        /// AwardCamera slots are built.
        /// </summary>
        static readonly string[] s_Dioramas = { "Encampment at Dusk", "Catacomb Shrine", "Forest Gate", "Castle Keep" };

        public static void Build()
        {
            // The camera is a child of this object, which carries AwardCamera, so moving or
            // turning the orbit object moves the camera with it.
            GameObject orbit = Obj("Award Camera");
            MainCamera("Diorama Camera", orbit.transform);
            AwardCamera award = Add<AwardCamera>(orbit);
            award.awards = new Transform[s_Dioramas.Length];
            for (int i = 0; i < s_Dioramas.Length; i++)
            {
                award.awards[i] = Obj("Diorama " + (i + 1)).transform;
                // The dioramas sit 40 units apart along x: with i from 0 to 3, diorama 1 is at 0
                // and diorama 4 at 120.
                award.awards[i].position = new Vector3(40 * i, 0, 0);
            }
            // The titles share their order with awards, so index i names the diorama placed at
            // awards[i].
            award.dioramaTexts = s_Dioramas;

            Canvas canvas = Canvas();
            EventSystem();
            award.dioramaText = Text("Diorama Text", canvas.transform);
            Image buyPanel = Image("Buy Panel", canvas.transform);
            // The panel serves as both the BuyButtonDiorama's object and its buttonParent; the Buy
            // button's persistent click calls award.BuyDiorama.
            award.buyFader = Add<BuyButtonDiorama>(buyPanel.gameObject);
            award.buyFader.buttonParent = buyPanel.gameObject;
            award.buyFader.currencyText = Text("Price", buyPanel.transform);
            OnClick(Button("Buy Diorama", buyPanel.transform, "Buy"), award.BuyDiorama);
            // The loop makes two buttons: true gives "Next Diorama" labelled ">", false gives
            // "Previous Diorama" labelled "<"; each click calls its own NextDioramaButton, which
            // holds the camera and the direction.
            foreach (bool next in new[] { true, false })
            {
                Button b = Button(next ? "Next Diorama" : "Previous Diorama", canvas.transform, next ? ">" : "<");
                NextDioramaButton step = Add<NextDioramaButton>(b.gameObject);
                step.awardCamera = award;
                step.nextDiorama = next;
                OnClick(b, step.DioramaPressed);
            }
            // Back is an image with a BoxCollider and a ClickToLoad set to scene 0, the Title
            // Screen in BuildSettings.
            GameObject back = Image("Back", canvas.transform).gameObject;
            Add<BoxCollider>(back);
            Add<ClickToLoad>(back).GotoScene = 0;
        }
    }
}
