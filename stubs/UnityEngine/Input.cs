// Stand-in for UnityEngine.Input (headless engine stand-in): touches (also seen as mouse button 0, as on a
// phone) and keys, all fed by the start one frame at a time; OnMouse* messages go to the object under the
// touch.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Menu = 319
    }

    public static class Input
    {
        // The pointer (one finger, also mouse button 0) and the keys as they are this frame.
        static bool s_Down, s_Began, s_Ended;
        static Vector2 s_Pos, s_Delta;
        static GameObject s_Target;
        static bool s_TargetGiven;
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeyDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeyUp = new HashSet<KeyCode>();
        static readonly Queue<Action> s_Queue = new Queue<Action>();

        public static Vector3 mousePosition { get { return new Vector3(s_Pos.x, s_Pos.y, 0); } }

        public static int touchCount { get { return s_Down || s_Ended ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = s_Pos, deltaPosition = s_Delta };
        }

        public static bool GetMouseButton(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Began; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_KeyDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_KeyUp.Contains(key); }

        // ---- fed by the start: each queued step takes effect in a frame of its own ----

        internal static void Reset()
        {
            s_Down = s_Began = s_Ended = false;
            s_Pos = s_Delta = Vector2.zero;
            s_Target = null;
            s_Held.Clear(); s_KeyDown.Clear(); s_KeyUp.Clear(); s_Queue.Clear();
        }

        /// <summary>Whether steps are still waiting for their frame.</summary>
        public static bool HasQueuedInput { get { return s_Queue.Count > 0; } }

        /// <summary>A finger goes down at a screen point; the object under it (or the one given) gets OnMouseDown.</summary>
        public static void QueueTouchDown(Vector2 position, GameObject target = null)
        {
            s_Queue.Enqueue(() =>
            {
                s_Down = true; s_Began = true; s_Delta = Vector2.zero; s_Pos = position;
                s_TargetGiven = target != null;
                s_Target = target;
            });
        }

        public static void QueueTouchMove(Vector2 position)
        {
            s_Queue.Enqueue(() => { s_Delta = position - s_Pos; s_Pos = position; });
        }

        public static void QueueTouchUp()
        {
            s_Queue.Enqueue(() => { if (s_Down) { s_Down = false; s_Ended = true; s_Delta = Vector2.zero; } });
        }

        public static void QueueKey(KeyCode key)
        {
            s_Queue.Enqueue(() => { s_Held.Add(key); s_KeyDown.Add(key); });
            s_Queue.Enqueue(() => { s_Held.Remove(key); s_KeyUp.Add(key); });
        }

        internal static void BeginFrame()
        {
            if (s_Queue.Count > 0) s_Queue.Dequeue()();
        }

        internal static void EndFrame()
        {
            s_Began = false;
            if (s_Ended) { s_Ended = false; s_Target = null; }
            s_Delta = Vector2.zero;
            s_KeyDown.Clear();
            s_KeyUp.Clear();
        }

        /// <summary>OnMouseDown/Enter on the frame the finger goes down, OnMouseDrag/Over while it stays,
        /// OnMouseUp/UpAsButton/Exit when it lifts; UI buttons and toggles are pressed on lifting.</summary>
        internal static void SendMouseEvents()
        {
            if (s_Began)
            {
                if (!s_TargetGiven) s_Target = Physics.ObjectUnderScreenPoint(s_Pos);
                Send(s_Target, "OnMouseEnter");
                Send(s_Target, "OnMouseDown");
            }
            else if (s_Down && s_Target != null)
            {
                Send(s_Target, "OnMouseOver");
                Send(s_Target, "OnMouseDrag");
            }
            if (s_Ended && s_Target != null)
            {
                GameObject t = s_Target;
                Send(t, "OnMouseUp");
                Send(t, "OnMouseUpAsButton");
                Send(t, "OnMouseExit");
                if (t && t.activeInHierarchy) UI.Selectable.Press(t);
            }
        }

        static void Send(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToList())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Enabled)
                    Engine.CallMessage(mb, message);
        }
    }
}
