// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records what is drawn each
// frame and answers taps, the touch and mouse input fed by the host, and the screen size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1000 by 600 here, unlike Unity, where the size follows the window or device.
        /// </summary>
        public static int width => 1000;
        public static int height => 600;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState active { get; } = new GUIStyleState();
    }

    /// <summary>One thing OnGUI drew this frame.</summary>
    public sealed class Drawn
    {
        public string Kind;
        public Rect Rect;
        public Texture2D Texture;
        public override string ToString() => $"{Kind} {Rect} {(!Texture ? "-" : Texture.name == "" ? "(unnamed)" : Texture.name)}";
    }

    public static class GUI
    {
        /// <summary>
        /// Kept here but never used for drawing order; in Unity, OnGUI scripts with a lower depth
        /// draw on top.
        /// </summary>
        public static int depth { get; set; }
        static readonly List<Drawn> drawn = new List<Drawn>();
        static bool clickTaken;

        /// <summary>What OnGUI drew in the last frame, in order.</summary>
        public static IReadOnlyList<Drawn> LastFrame { get; private set; } = new List<Drawn>();

        internal static void BeginFrame()
        {
            drawn.Clear();
            clickTaken = false;
        }

        internal static void EndFrame() => LastFrame = drawn.ToList();

        /// <summary>
        /// The text is dropped, so the screen output shows a label's rect and background but never
        /// its words; Unity draws the text.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) =>
            drawn.Add(new Drawn { Kind = "Label", Rect = position, Texture = style?.normal.background });

        /// <summary>True when a press and its release both fell inside, for the first button drawn there.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new Drawn { Kind = "Button", Rect = position, Texture = style?.normal.background });
            if (clickTaken || !Input.GetMouseButtonUp(0)) return false;
            if (!position.Contains(Input.GuiPoint(Input.mousePosition)) || !position.Contains(Input.GuiPoint(Input.pressPosition))) return false;
            clickTaken = true;
            return true;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        sealed class Finger { public Vector2 pos, last; public bool lifted, fresh; public TouchPhase phase; }
        static readonly SortedDictionary<int, Finger> fingers = new SortedDictionary<int, Finger>();
        static List<Touch> touches = new List<Touch>();
        static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        internal static Vector3 pressPosition { get; private set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static Vector2 GuiPoint(Vector3 p) => new Vector2(p.x, Screen.height - p.y);

        /// <summary>Host: finger goes down or moves to a screen point (origin bottom-left) for the next frame.</summary>
        public static void Press(int finger, Vector2 screenPoint)
        {
            if (!fingers.TryGetValue(finger, out var f) || f.lifted)
                fingers[finger] = f = new Finger { pos = screenPoint, last = screenPoint, fresh = true };
            f.pos = screenPoint;
        }

        /// <summary>Host: finger lifts in the next frame.</summary>
        public static void Lift(int finger)
        {
            if (fingers.TryGetValue(finger, out var f)) f.lifted = true;
        }

        internal static void BeginFrame()
        {
            foreach (var id in fingers.Where(p => p.Value.phase == TouchPhase.Ended).Select(p => p.Key).ToList())
                fingers.Remove(id);
            mouseDown = mouseUp = false;
            touches = new List<Touch>();
            foreach (var (id, f) in fingers)
            {
                var delta = f.pos - f.last;
                f.phase = f.lifted ? TouchPhase.Ended : f.fresh ? TouchPhase.Began
                    : (delta.x != 0 || delta.y != 0) ? TouchPhase.Moved : TouchPhase.Stationary;
                f.fresh = false;
                touches.Add(new Touch { fingerId = id, position = f.pos, deltaPosition = f.phase == TouchPhase.Moved ? delta : Vector2.zero, phase = f.phase });
                f.last = f.pos;
                if (id != 0) continue;
                mousePosition = f.pos;
                if (f.phase == TouchPhase.Began) { mouseDown = true; pressPosition = f.pos; }
                if (f.phase == TouchPhase.Ended) mouseUp = true;
            }
        }
    }
}
