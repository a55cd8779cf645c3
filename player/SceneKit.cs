// What the scene builders share, in the style of an editor: objects, components, UI elements, inspector-wired
// events and placeholder assets. Builders use it with `using static Player.SceneKit;`.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace Player
{
    public static class SceneKit
    {
        // ---- objects ----

        /// <summary>A new object, under the parent if one is given (local position kept, as when dragged in the hierarchy).</summary>
        public static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

        /// <summary>A prefab: an asset object that belongs to no scene; Instantiate makes its copies.
        /// Objects created under it (Obj(name, prefab.transform)) are part of the asset.</summary>
        public static GameObject Prefab(string name)
        {
            using (Engine.CreatingAssets()) return new GameObject(name);
        }

        /// <summary>A camera tagged "MainCamera" (Camera.main).</summary>
        public static Camera MainCamera(string name = "Main Camera", Transform parent = null)
        {
            GameObject go = Obj(name, parent);
            go.tag = "MainCamera";
            return Add<Camera>(go);
        }

        // ---- placeholder assets ----

        public static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }

        public static AnimationClip AnimClip(string name, float length) { return new AnimationClip(name, length); }

        /// <summary>A blank 4x4 sprite: the art of the headless build.</summary>
        public static Sprite BlankSprite(string name = "Blank")
        {
            Sprite s = Sprite.Create(new Texture2D(4, 4), new UnityEngine.Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        // ---- UI ----

        /// <summary>An object with a RectTransform, under the parent.</summary>
        public static GameObject UiObj(string name, Transform parent = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A screen-space overlay canvas.</summary>
        public static Canvas Canvas(string name = "Canvas", Transform parent = null)
        {
            Canvas canvas = Add<Canvas>(UiObj(name, parent));
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            return canvas;
        }

        /// <summary>The scene's EventSystem object (the editor adds one with the first canvas).</summary>
        public static EventSystem EventSystem(string name = "EventSystem")
        {
            return Add<EventSystem>(Obj(name));
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(UiObj(name, parent));
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent)
        {
            Image image = Add<Image>(UiObj(name, parent));
            image.sprite = BlankSprite();
            return image;
        }

        /// <summary>A button with an image and a child "Text" label.</summary>
        public static Button Button(string name, Transform parent, string label = "")
        {
            return Button(name, parent, label, out Text _);
        }

        public static Button Button(string name, Transform parent, string label, out Text labelText)
        {
            Image image = Image(name, parent);
            Button b = Add<Button>(image.gameObject);
            b.targetGraphic = image;
            labelText = Text("Text", b.transform, label);
            return b;
        }

        /// <summary>A toggle with a background, a checkmark (its graphic) and a child "Label".</summary>
        public static Toggle Toggle(string name, Transform parent, bool isOn = false, string label = "")
        {
            GameObject go = UiObj(name, parent);
            Image background = Image("Background", go.transform);
            Image checkmark = Image("Checkmark", background.transform);
            Text("Label", go.transform, label);
            Toggle t = Add<Toggle>(go);
            t.targetGraphic = background;
            t.graphic = checkmark;
            t.isOn = isOn;
            return t;
        }

        /// <summary>A slider with a background and a fill.</summary>
        public static Slider Slider(string name, Transform parent, float min = 0f, float max = 1f, float value = 0f)
        {
            GameObject go = UiObj(name, parent);
            Image("Background", go.transform);
            GameObject fillArea = UiObj("Fill Area", go.transform);
            Image fill = Image("Fill", fillArea.transform);
            Slider s = Add<Slider>(go);
            s.fillRect = fill.rectTransform;
            s.minValue = min;
            s.maxValue = max;
            s.value = value;
            return s;
        }

        // ---- events wired as in the inspector: persistent calls, which a prefab's copy points at its own parts ----

        public static void OnClick(Button b, UnityAction call) { UnityEventTools.AddPersistentListener(b.onClick, call); }

        public static void OnClick(Button b, UnityAction<int> call, int argument) { UnityEventTools.AddIntPersistentListener(b.onClick, call, argument); }

        public static void OnClick(Button b, UnityAction<string> call, string argument) { UnityEventTools.AddStringPersistentListener(b.onClick, call, argument); }

        public static void OnChanged(Toggle t, UnityAction<bool> call) { UnityEventTools.AddPersistentListener(t.onValueChanged, call); }

        public static void OnChanged(Slider s, UnityAction<float> call) { UnityEventTools.AddPersistentListener(s.onValueChanged, call); }
    }
}
