// Stand-in for Unity's Input: the touch screen and keyboard, fed from a script of typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Unity's TouchPhase also has Stationary and Canceled, but this stub has only these three
    /// phases.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { None, Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, E, W, X, Z }

    /// <summary>
    /// This stub uses plain fields, while Unity's Touch has properties and more of them, such as
    /// deltaPosition and tapCount.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
        static IEnumerator<bool> _command;
        static bool _hasTouch;
        static Touch _touch;
        static KeyCode _key;
        internal static bool OverUI;

        /// <summary>
        /// This stub reports at most one touch at a time, unlike Unity, which counts every finger
        /// on the screen.
        /// </summary>
        public static int touchCount { get { return _hasTouch ? 1 : 0; } }
        /// <summary>
        /// The index is ignored and the single scripted touch is returned, whereas Unity returns
        /// the touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) { return _touch; }
        /// <summary>
        /// Only one key per frame can read as pressed here, the one the script set, while Unity
        /// reports each key pressed that frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && _key == key; }

        internal static void Listen(System.IO.TextReader reader)
        {
            Thread thread = new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null) _lines.Add(line);
                _lines.CompleteAdding();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        internal static void Apply()
        {
            _hasTouch = false;
            _key = KeyCode.None;
            OverUI = false;
            while (_command == null || !_command.MoveNext())
            {
                _command = null;
                string line;
                if (_lines.IsCompleted)
                {
                    Application.Quit();
                    return;
                }
                if (!_lines.TryTake(out line)) return;
                _command = Parse(line.Trim());
            }
        }

        static void Touch(TouchPhase phase, float x, float y)
        {
            _hasTouch = true;
            _touch = new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase };
        }

        static IEnumerator<bool> Parse(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return null;
            float[] n = new float[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
                if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1])) n[i - 1] = float.NaN;
            float cx = Screen.width / 2f, cy = Screen.height / 2f;
            KeyCode key;
            switch (words[0])
            {
                case "wait":
                    if (n.Length == 1 && !float.IsNaN(n[0])) return Wait(n[0]);
                    break;
                case "tap":
                    if (n.Length == 0) return Drag(cx, cy, cx, cy, 0);
                    if (n.Length == 2 && !float.IsNaN(n[0] + n[1])) return Drag(n[0], n[1], n[0], n[1], 0);
                    break;
                case "swipe":
                    Vector2 d = words.Length != 2 ? Vector2.zero : words[1] == "left" ? new Vector2(-200, 0) : words[1] == "right" ? new Vector2(200, 0) : words[1] == "up" ? new Vector2(0, 200) : words[1] == "down" ? new Vector2(0, -200) : Vector2.zero;
                    if (d != Vector2.zero) return Drag(cx, cy, cx + d.x, cy + d.y, 1);
                    break;
                case "drag":
                    if (n.Length == 4 && !float.IsNaN(n[0] + n[1] + n[2] + n[3])) return Drag(n[0], n[1], n[2], n[3], 10);
                    break;
                case "key":
                    if (words.Length == 2 && Enum.TryParse(words[1], out key) && key != KeyCode.None) return Key(key);
                    break;
                case "click":
                    if (words.Length >= 2) return Click(line.Substring(5).Trim());
                    break;
                case "quit":
                    if (words.Length == 1) return Quit();
                    break;
            }
            Engine.Error("unknown command: " + line);
            return null;
        }

        static IEnumerator<bool> Wait(float seconds)
        {
            float until = Time.time + seconds;
            while (Time.time + 1e-4f < until) yield return true;
        }

        static IEnumerator<bool> Drag(float x1, float y1, float x2, float y2, int moves)
        {
            Touch(TouchPhase.Began, x1, y1);
            yield return true;
            for (int i = 1; i <= moves; i++)
            {
                Touch(TouchPhase.Moved, x1 + (x2 - x1) * i / moves, y1 + (y2 - y1) * i / moves);
                yield return true;
            }
            Touch(TouchPhase.Ended, x2, y2);
            yield return true;
        }

        static IEnumerator<bool> Key(KeyCode key)
        {
            _key = key;
            yield return true;
        }

        static IEnumerator<bool> Click(string name)
        {
            Button button = Button.Find(name);
            if (button == null)
            {
                Engine.Error("no active button " + name);
                yield break;
            }
            OverUI = true;
            Touch(TouchPhase.Began, Screen.width / 2f, 0f);
            yield return true;
            OverUI = true;
            Touch(TouchPhase.Ended, Screen.width / 2f, 0f);
            if (button.enabled && button.gameObject.activeInHierarchy) Engine.Guarded(button.onClick.Invoke);
            yield return true;
        }

        static IEnumerator<bool> Quit()
        {
            Application.Quit();
            yield return true;
        }
    }
}
