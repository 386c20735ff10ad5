/*
 * Loads name/value pairs from an XML string table into a dictionary and serves lookups through a
 * lazily created single instance. GetLocalizedValue loads ./Config/StringTable.xml on first use,
 * and returns the key itself when no entry matches. The list overload adds more pairs to the same
 * dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System;
using UnityEngine;
using Interfaces.Scripts;
using ExternalUtils.Scripts;

namespace UIComponents.Scripts.StringsRetriever
{
    public class StringRetriever
    {
        private Dictionary<string, string> localizedText;
        private bool isReady = false;
        public const string MISSING_TEXT_STRING = "Text not found";

        private static StringRetriever the;
        /// <summary>
        /// Creates the instance on first access and returns that same one on every later access.
        /// </summary>
        public static StringRetriever The
        {
            get
            {
                if (the == null)
                {
                    the = new StringRetriever();
                }
                return the;
            }
        }

        private StringRetriever()
        {
        }

        public void LoadLocalizedText(string XMLFilePath)
        {
            try
            {
                // The table is reset before the existence check, so a missing file leaves it empty
                // and isReady false, and every later lookup retries the load.
                localizedText = new Dictionary<string, string>();
                if (!File.Exists(XMLFilePath))
                {
                    return;
                }
                using (XmlTextReader textReader = new XmlTextReader(XMLFilePath))
                {
                    // Null resolvers on both reader and document stop them from fetching external
                    // resources, such as a DTD, that the file refers to.
                    textReader.XmlResolver = null;
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(textReader);
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        // Only child nodes that carry both a name and a value attribute are
                        // stored. Add throws on a duplicate name, and the catch below reports it
                        // at low level, leaving the entries read so far and isReady false.
                        if (node.Attributes["name"] != null && node.Attributes["value"] != null)
                        {
                            localizedText.Add(node.Attributes["name"].Value, node.Attributes["value"].Value);
                        }
                    }

                    isReady = true;
                }
            }
            catch (Exception)
            {
                ObjectRetriever.GetIErrorHandler().Show(ErrorMessageLevel.eLow, "");
            }
        }

        public void LoadLocalizedText(List<string> keys, List<string> values)
        {
            // Pairs are matched by index, with keys.Count driving the loop, and adding a key that
            // already exists throws.
            for (int i = 0; i < keys.Count; i++)
            {
                localizedText.Add(keys[i], values[i]);
            }
        }

        public string GetLocalizedValue(string key)
        {
            if (!isReady)
            {
                LoadLocalizedText(Path.Combine(".", "Config", "StringTable.xml"));
            }
            string result;
            // For example, a key "btn_ok" with no entry returns "btn_ok" unchanged.
            if (!localizedText.TryGetValue(key, out result))
            {
                result = key;
            }
            return result;
        }
    }

    [System.Serializable]
    public class StringsRetrieverData
    {
        public StringsRetrieverItem[] items;
    }

    [System.Serializable]
    public class StringsRetrieverItem
    {
        public string key;
        public string value;
    }
}
