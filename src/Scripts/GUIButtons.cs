/*
 * Buttons for DialogBox messages, with localized labels. The return value of ButtonHandler decides
 * whether the dialog stays open: true keeps it, false closes it.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class OKButton : IGUIButton
    {
        private string buttonText = StringRetriever.The.GetLocalizedValue("OK_BUTTON_TEXT");
        public string ButtonText { get => buttonText; set => buttonText = value; }

        public bool ButtonHandler()
        {
            // Stop the sign
            ErrorSignBlink.StopSign();
            // Returning false closes the dialog after the sign has stopped.
            return false;
        }
    }
    public class QuitButton : IGUIButton
    {
        private string buttonText = StringRetriever.The.GetLocalizedValue("QUIT_BUTTON_TEXT");
        public string ButtonText { get => buttonText; set => buttonText = value; }

        public bool ButtonHandler()
        {
            // Application.Quit has no effect in the editor; returning false still closes the
            // dialog there.
            Application.Quit();
            return false;
        }
    }
}
