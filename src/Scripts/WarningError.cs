/*
 * Warning message with localized title and heading text and two buttons. OK stops the error sign
 * and closes the dialog; Quit ends the application.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class WarningError : IErrorMessage
    {
        private string messageTitle = StringRetriever.The.GetLocalizedValue("WARNING_MESSAGE_TITLE");
        public string BodyText { get; set; }
        public ErrorMessageLevel ErrorLevel => ErrorMessageLevel.Fatal;

        public string MessageTitle { get => messageTitle; set => messageTitle = value; }

        private string headingText = StringRetriever.The.GetLocalizedValue("WARNING_MESSAGE_HEADER");
        public string HeadingText { get => headingText; set => headingText = value; }

        /// <summary>
        /// Both handlers return false, so either button closes the dialog.
        /// </summary>
        private IGUIButton[] resultButtons = new IGUIButton[] { new OKButton(), new QuitButton() };
        public IGUIButton[] ResultButtons { get => resultButtons; set => resultButtons = value; }

        public WarningError()
        {
        }

        public WarningError(string bodyText)
        {
            BodyText = bodyText;
        }
    }
}
