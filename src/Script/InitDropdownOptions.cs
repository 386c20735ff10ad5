/*
 * On Start, replaces the options of the Dropdown on the same object. Each key in m_Options is run
 * through StringRetriever's localized lookup, and the results keep the list's order.
 */
using System.Collections.Generic;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;
using UnityEngine.UI;

namespace UIComponents.Script
{
    public class InitDropdownOptions : MonoBehaviour
    {
        public List<string> m_Options;

        void Start()
        {
            Dropdown dropdown = gameObject.GetComponent<Dropdown>();
            List<string> options = new List<string>();
            foreach (var option in m_Options)
            {
                options.Add(StringRetriever.The.GetLocalizedValue(option));
            }

            dropdown.ClearOptions();
            dropdown.AddOptions(options);
        }
    }
}
