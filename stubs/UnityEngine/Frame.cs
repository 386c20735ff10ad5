// Stand-in for the Unity engine: the frame that a host runs, the scene, time, screen, application
// and rendering members that src/ calls. Nothing renders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// One frame of the engine's player loop, run by the host, and what its OnGUI drew as text.
    /// </summary>
    public static class Frame
    {
        private static readonly List<string> s_drawn = new List<string>();
        private static readonly List<string> s_clicks = new List<string>();

        /// <summary>
        /// What the last frame's OnGUI drew: "Window: title", "Label: text", "Bold: text",
        /// "Button: text".
        /// </summary>
        public static IReadOnlyList<string> Drawn => s_drawn.ToArray();

        /// <summary>
        /// Starts a new, empty scene: every object is destroyed, time and the screen start over.
        /// </summary>
        public static void NewScene()
        {
            foreach (GameObject go in GameObject.s_scene.Where(go => go.transform.parent == null).ToArray())
            {
                Object.Destroy(go);
            }
            Time.time = 0;
            Screen.SetResolution(1920, 1080, false);
            Application.hasQuit = false;
            s_drawn.Clear();
            s_clicks.Clear();
        }

        public static void Run(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.m_started))
            {
                behaviour.m_started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.Send("Update");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.ResumeCoroutines();
            }
            s_drawn.Clear();
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.Send("OnGUI");
            }
        }

        /// <summary>
        /// The next GUILayout.Button with this text returns true, once.
        /// </summary>
        public static void Click(string buttonText)
        {
            s_clicks.Add(buttonText);
        }

        internal static void Draw(string kind, string text)
        {
            s_drawn.Add(kind + ": " + text);
        }

        internal static bool TakeClick(string buttonText)
        {
            return s_clicks.Remove(buttonText);
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return GameObject.s_scene.ToArray().SelectMany(go => go.m_components.ToArray()).OfType<MonoBehaviour>().Where(b => b.IsEnabled);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static bool isEditor => false;

        /// <summary>
        /// Set by Quit, for the host to read.
        /// </summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
            foreach (Component component in GameObject.s_scene.ToArray().SelectMany(go => go.m_components.ToArray()))
            {
                component.Send("OnApplicationQuit");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

        /// <summary>
        /// Nothing renders here, so no camera is ever the current one.
        /// </summary>
        public static Camera current => null;
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; } = new Material();
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            m_colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return m_colors.GetValueOrDefault(name);
        }
    }
}
