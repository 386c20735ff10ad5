/*
 * Checks StringRetriever, the table behind localized text: unknown keys come back unchanged, loads
 * come from an XML file or from parallel key and value lists, and a missing file differs from one
 * that fails to parse. Table writes the given XML to a new temporary file and returns its path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UIComponents.Script;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StringTableTests : Host
    {
        private static string Table(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void TheTableGivesValuesAndTheKeyWhenUnknown()
        {
            // Clearing the private static field makes The build a fresh instance, so the test does
            // not start from the Host's loaded table; that instance still gives OK for
            // OK_BUTTON_TEXT.
            typeof(StringRetriever).GetField("the", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Assert.Equal("OK", StringRetriever.The.GetLocalizedValue("OK_BUTTON_TEXT"));
            Assert.Equal("NO_SUCH_KEY", StringRetriever.The.GetLocalizedValue("NO_SUCH_KEY"));
            // After this file loads, OK_BUTTON_TEXT falls back to its key, while the list load
            // adds B without losing A; the entry without a name raises no error.
            StringRetriever.The.LoadLocalizedText(Table("<t><s name=\"A\" value=\"1\" /><s value=\"no name\" /></t>"));
            StringRetriever.The.LoadLocalizedText(new List<string> { "B" }, new List<string> { "2" });
            Assert.Equal(new[] { "1", "2", "OK_BUTTON_TEXT" }, new[] { "A", "B", "OK_BUTTON_TEXT" }.Select(StringRetriever.The.GetLocalizedValue));
        }

        [Fact]
        public void AMissingFileLeavesLookupsGivingKeys()
        {
            StringRetriever.The.LoadLocalizedText(Path.Combine(Path.GetTempPath(), "NoSuchStringTable.xml"));
            Assert.Equal("OK_BUTTON_TEXT", StringRetriever.The.GetLocalizedValue("OK_BUTTON_TEXT"));
        }

        [Theory]
        [InlineData("<t><s name=\"A\" value=\"1\"")]
        [InlineData("<t><s name=\"A\" value=\"1\" /><s name=\"A\" value=\"2\" /></t>")]
        public void ATableThatFailsToLoadShowsALocalizationError(string xml)
        {
            // Both an unclosed document and a repeated name must open the unknown-error dialog on
            // the next frame.
            StringRetriever.The.LoadLocalizedText(Table(xml));
            Run(1);
            Assert.Equal(new[] { "Window: Unknown error", "Bold: An Unknown error has occurred", "Label: Couldn't load localization XML, Please check if the file in place" }, Frame.Drawn.Take(3));
        }

        [Fact]
        public void DropdownOptionsAreReplacedByLocalizedTextOnStart()
        {
            GameObject go = new GameObject("Dropdown");
            Dropdown dropdown = go.AddComponent<Dropdown>();
            dropdown.AddOptions(new List<string> { "editor option" });
            // m_Options holds keys; after the first frame the editor option must be gone and each
            // key replaced by its value from the Host's table.
            go.AddComponent<InitDropdownOptions>().m_Options = new List<string> { "OK_BUTTON_TEXT", "QUIT_BUTTON_TEXT" };
            Run(1);
            Assert.Equal(new[] { "OK", "Quit" }, dropdown.options.Select(option => option.text));
        }
    }
}
