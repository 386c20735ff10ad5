using System.IO;
using System.Reflection;
using UIComponents.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;
using Xunit;

// The singletons and WindowUtils.EnableNewWindows are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the host for each test: a new scene with a main camera, new windows allowed, no error
    /// sign blinking and the start's string table.
    /// </summary>
    public abstract class Host
    {
        protected Host()
        {
            Frame.NewScene();
            WindowUtils.EnableNewWindows = true;
            ErrorSignBlink.StopSign();
            StringRetriever.The.LoadLocalizedText(Path.Combine("Config", "StringTable.xml"));
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 1.6f, 0);
        }

        protected static void Run(int frames, float deltaTime = 0.25f)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame.Run(deltaTime);
            }
        }

        /// <summary>
        /// Sets a serialized field as a scene would, private or not.
        /// </summary>
        protected static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        protected static RectTransform Window(string name, Vector3 position)
        {
            RectTransform window = new GameObject(name).AddComponent<RectTransform>();
            window.position = position;
            return window;
        }

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");
        }
    }
}
