/*
 * Message for an unrecoverable error. It has localized title and heading text and a single
 * QuitButton. The body is set through the constructor or the setter.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class FatalError : IErrorMessage
    {
        /// <summary>
        /// The field initializers run a StringRetriever lookup each time an instance is created, so
        /// the text follows the language active at that moment.
        /// </summary>
        private string headingText = StringRetriever.The.GetLocalizedValue("FATAL_ERROR_MESSAGE_HEADER");
        public string BodyText { get; set; }
        public ErrorMessageLevel ErrorLevel => ErrorMessageLevel.Fatal;
        public string HeadingText { get => headingText; set => headingText = value; }

        private string messageTitle = StringRetriever.The.GetLocalizedValue("FATAL_ERROR_MESSAGE_TITLE");
        public string MessageTitle { get => messageTitle; set => messageTitle = value; }

        /// <summary>
        /// QuitButton's handler returns false, which closes the dialog.
        /// </summary>
        private IGUIButton[] resultButtons = new IGUIButton[] { new QuitButton() };
        public IGUIButton[] ResultButtons { get => resultButtons; set => resultButtons = value; }

        public FatalError()
        {
        }

        public FatalError(string bodyText)
        {
            BodyText = bodyText;
        }
    }
}
