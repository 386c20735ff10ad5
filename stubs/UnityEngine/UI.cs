// Stand-in for the Unity engine: the UI controls that src/ calls, without drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        private bool m_isOn;

        public Image image { get; set; }
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>
        /// A change of value invokes onValueChanged.
        /// </summary>
        public bool isOn
        {
            get => m_isOn;
            set
            {
                if (m_isOn != value)
                {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// An empty group in this stub; in Unity, a ToggleGroup turns the group's other toggles off
    /// when one turns on.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class Image : MonoBehaviour
    {
    }

    public class Dropdown : MonoBehaviour
    {
        public List<OptionData> options { get; set; } = new List<OptionData>();

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options.Select(text => new OptionData { text = text }));
        }

        public class OptionData
        {
            public string text { get; set; }
        }
    }
}
