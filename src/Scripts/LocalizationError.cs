/*
 * Error message with fixed English title, heading and body text instead of StringRetriever
 * lookups. It has a single QuitButton.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.StringsRetriever;

namespace UIComponents.Scripts
{
    public class LocalizationError : IErrorMessage
    {
        public string BodyText { get; set; }
        public ErrorMessageLevel ErrorLevel => ErrorMessageLevel.Error; 

        /// <summary>
        /// These literals are used as they stand unless a caller replaces them through the setters.
        /// </summary>
        private string headingText = "An Unknown error has occurred";
        public string HeadingText { get => headingText; set => headingText = value; }

        private string messageTitle = "Unknown error";
        public string MessageTitle { get => messageTitle; set => messageTitle = value; }

        /// <summary>
        /// QuitButton's label still comes from StringRetriever, which is called when this array is
        /// created.
        /// </summary>
        private IGUIButton[] resultButtons = new IGUIButton[] { new QuitButton() };
        public IGUIButton[] ResultButtons { get => resultButtons; set => resultButtons = value; }

        public LocalizationError()
        {
        }

        public LocalizationError(string bodyText)
        {
            BodyText = "Couldn't load localization XML, Please check if the file in place";
        }
    }
}
