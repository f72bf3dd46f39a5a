// Stand-in for the Unity engine's Input and KeyCode. The host presses and releases keys, points the
// mouse at an object and turns the wheel between frames; the frame turns that into key states and
// mouse messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static float pendingScroll, scroll;
        static GameObject hovered, pressedOn;

        public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

        /// <summary>
        /// The object under the mouse, and for the Ground the world point it is pointed at.
        /// </summary>
        public static GameObject pointedObject;
        public static Vector3? pointedPoint;

        internal static void reset()
        {
            held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear();
            pendingScroll = scroll = 0;
            hovered = pressedOn = pointedObject = null;
            pointedPoint = null;
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        public static void Press(KeyCode k) { held.Add(k); pressed.Add(k); }
        public static void Release(KeyCode k) { if (held.Remove(k)) released.Add(k); }
        public static void Scroll(float v) { pendingScroll += v; }

        public static void Point(GameObject g, Vector3? point = null)
        {
            pointedObject = g;
            pointedPoint = point;
        }

        internal static void beginFrame()
        {
            down = pressed; up = released;
            pressed = new HashSet<KeyCode>(); released = new HashSet<KeyCode>();
            scroll = pendingScroll;
            pendingScroll = 0;
        }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }

        static float axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow)
        {
            return (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);
        }

        public static float GetAxis(string name)
        {
            switch (name)
            {
                // Horizontal and Vertical jump straight to -1, 0 or 1 with no smoothing, unlike
                // Unity's default axes, which ramp; an unknown name gives 0 here where Unity
                // throws ArgumentException.
                case "Horizontal": return axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
                case "Mouse ScrollWheel": return scroll;
                default: return 0;
            }
        }

        /// <summary>
        /// Enter, Over and Exit for the pointed object while its collider is enabled; Down, Drag
        /// and Up for the left button only.
        /// </summary>
        internal static void sendMouseMessages()
        {
            GameObject now = pointedObject;
            Collider c = now == null || now.destroyed || !now.activeInHierarchy ? null : now.GetComponent<Collider>();
            if (c == null || !c.enabled) now = null;
            if (hovered != now)
            {
                if (hovered != null) Engine.sendToObject(hovered, "OnMouseExit");
                hovered = now;
                if (now != null) Engine.sendToObject(now, "OnMouseEnter");
            }
            if (now != null) Engine.sendToObject(now, "OnMouseOver");
            if (GetMouseButtonDown(0) && now != null)
            {
                pressedOn = now;
                Engine.sendToObject(now, "OnMouseDown");
            }
            else if (GetMouseButton(0) && pressedOn != null) Engine.sendToObject(pressedOn, "OnMouseDrag");
            // OnMouseUpAsButton is never sent here, unlike Unity, which sends it when the button
            // is released over the object it was pressed on.
            if (GetMouseButtonUp(0) && pressedOn != null)
            {
                Engine.sendToObject(pressedOn, "OnMouseUp");
                pressedOn = null;
            }
        }
    }
}
