// A plain stand-in for the Unity engine (not Unity): the objects, components and services that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = new GameObject { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Components are cloned shallowly, so reference fields still point at the original's
            // objects, while Unity remaps such references to the copy.
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                copy.Add(c.Copy());
            }
            return copy;
        }

        public static void Destroy(Object obj) {
            // Only a GameObject is removed, and at once, while Unity also destroys components and
            // waits until the end of the frame.
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject() {
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));

        internal Component Add(Component c) {
            c.gameObject = this;
            components.Add(c);
            Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
    }

    public class MonoBehaviour : Component {
        public static void print(object message) => Debug.Log(message);
    }

    // A blank 1 x 1 sprite: nothing is drawn but its tag on the text screen.
    public class SpriteRenderer : Component {
        public int sortingOrder;
        public Bounds bounds => new Bounds(transform.position, new Vector3(1, 1, 0));
    }

    public class Camera {
        public static Camera main;
        public Vector3 position;
        public float orthographicSize;

        // An orthographic camera: the screen spans 2 * orthographicSize units upward.
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(position.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                position.y + (p.y / Screen.height * 2 - 1) * orthographicSize, position.z + p.z);
        }
    }

    public static class Screen {
        public static int width, height;
    }

    public static class Input {
        internal static bool held;
        internal static string key;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can read as held in this stub, while Unity reports every mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(string name) => name == key;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources {
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
    }

    public static class Application {
        public static void Quit() => Engine.Quitting = true;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        internal static string next;
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
