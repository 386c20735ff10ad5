/*
 * Plain information message with localized title and heading text, a body taken from the
 * constructor, and a single OK button.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.StringsRetriever;

namespace UIComponents.Scripts
{
    internal class InformationMessage : IMessage
    {
        private string messageTitle = StringRetriever.The.GetLocalizedValue("INFO_MESSAGE_TITLE");
        public string MessageTitle { get => messageTitle; set => messageTitle = value; }
        private string headingText = StringRetriever.The.GetLocalizedValue("INFO_MESSAGE_TITLE");
        public string HeadingText { get => headingText; set => headingText = value; }
        public string BodyText { get; set; }

        /// <summary>
        /// OKButton stops the error sign and closes the dialog.
        /// </summary>
        private IGUIButton[] resultButtons = new IGUIButton[] { new OKButton() };
        public IGUIButton[] ResultButtons { get => resultButtons; set => resultButtons = value; }

        public InformationMessage(string bodyText)
        {
            BodyText = bodyText;
        }
    }
}
