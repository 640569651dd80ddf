// A plain stand-in for the Unity engine's loop, screen and mouse (not Unity). It plays each line of input
// as frames: "click X Y", "drag X1 Y1 X2 Y2" (pixels, origin bottom-left) and "key NAME"; after each
// line it prints the scene's name and the screen as an 8 x 8 text grid, each sprite's tag in its square.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        public static Action<string> BuildScene;
        public static string Scene;
        public static bool Quitting;
        internal static List<GameObject> objects = new List<GameObject>();
        static GameObject pressed;

        // The old scene's objects go and BuildScene builds the named one.
        public static void Load(string scene) {
            objects.Clear();
            pressed = null;
            Scene = scene;
            BuildScene(scene);
        }

        public static void Run(TextReader input) {
            Draw();
            string line;
            while (!Quitting && (line = input.ReadLine()) != null) {
                Play(line);
                Draw();
            }
        }

        public static void Play(string line) {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] n = word.Skip(1).Select(w => float.TryParse(w, out float f) ? f : float.NaN).ToArray();
            string verb = word.FirstOrDefault();
            if ((verb == "click" && n.Length == 2 || verb == "drag" && n.Length == 4) && !n.Any(float.IsNaN)) {
                for (int i = 0; i < n.Length; i += 2) {
                    Frame(new Vector3(n[i], n[i + 1], 0), true, null);
                }
                Frame(Input.mousePosition, false, null);
            } else if (verb == "key" && word.Length == 2) {
                Frame(Input.mousePosition, false, word[1]);
            } else {
                Console.WriteLine("Input lines: click X Y, drag X1 Y1 X2 Y2, key NAME");
            }
        }

        // One frame: Start for new components, the mouse messages, Update, then a scene that was loaded.
        static void Frame(Vector3 mouse, bool held, string key) {
            bool down = held && !Input.held;
            Input.mousePosition = mouse;
            Input.held = held;
            Input.key = key;
            foreach (Component c in Live().Where(c => !c.started)) {
                c.started = true;
                Send(c, "Start");
            }
            if (down) {
                pressed = Hit(mouse);
                Send(pressed, "OnMouseDown");
            } else if (pressed != null) {
                Send(pressed, held ? "OnMouseDrag" : "OnMouseUp");
                pressed = held ? pressed : null;
            }
            foreach (Component c in Live()) {
                Send(c, "Update");
            }
            string next = SceneManager.next;
            SceneManager.next = null;
            if (next != null) {
                Load(next);
            }
        }

        static List<Component> Live() => objects.SelectMany(o => o.components).ToList();

        static void Send(GameObject target, string message) {
            foreach (Component c in target?.components.ToList() ?? Enumerable.Empty<Component>()) {
                Send(c, message);
            }
        }

        internal static void Send(Component c, string message) {
            if (objects.Contains(c.gameObject)) {
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            }
        }

        // The topmost sprite under a screen point.
        static GameObject Hit(Vector3 screen) {
            Vector3 p = Camera.main.ScreenToWorldPoint(screen);
            // Any sprite's bounds count as a hit here, while Unity sends mouse messages only to
            // objects with a collider.
            return objects.Select(o => o.GetComponent<SpriteRenderer>())
                .Where(r => r != null && Mathf.Abs(p.x - r.bounds.center.x) <= r.bounds.size.x / 2 && Mathf.Abs(p.y - r.bounds.center.y) <= r.bounds.size.y / 2)
                .OrderBy(r => r.sortingOrder).LastOrDefault()?.gameObject;
        }

        static void Draw() {
            Console.WriteLine(Scene);
            for (int row = 0; row < 8; row++) {
                string line = "";
                for (int col = 0; col < 8; col++) {
                    GameObject o = Hit(new Vector3((col + 0.5f) * Screen.width / 8, (7.5f - row) * Screen.height / 8, 0));
                    line += $"{o?.tag ?? ".",-4}";
                }
                Console.WriteLine(line.TrimEnd());
            }
        }
    }
}
