/*
 * Error-reporting version of DialogBox, with its own lazily created singleton tagged "DialogBox".
 * A FatalError shown through the IErrorMessage overload clears WindowUtils.EnableNewWindows. After
 * that, every Show that checks this flag does nothing. OpenSystemException and the string-table
 * overload wrap the error in a message and pass it on to these Show methods.
 */
using System;
using Interfaces.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;

using UIComponents.Scripts.StringsRetriever;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class ErrorDialogBox : DialogBox, IErrorHandler
    {
        private static ErrorDialogBox the;
        public static new ErrorDialogBox The
        {
            get
            {
                if (the == null)
                {
                    the = new GameObject("ErrorMessage").AddComponent<ErrorDialogBox>();
                    the.tag = "DialogBox";
                }
                return the;
            }
        }

        private ErrorDialogBox()
        {
        }

        public void Show(IErrorMessage errorMessage)
        {
            if (WindowUtils.EnableNewWindows)
            {
                // The fatal message itself is still shown, because the flag is only checked once
                // above.
                if (errorMessage is FatalError)
                {
                    WindowUtils.EnableNewWindows = false;
                }
                WindowUtils.HideAllDialogWindows();
                if (!m_showDialog)
                {
                    m_message = errorMessage;
                    m_showDialog = true;
                    ErrorSignBlink.ShowSign();
                }
            }
        }

        public void OpenSystemException(Exception ex)
        {
            string message;
            if (ex is OutOfMemoryException)
            {
                message = StringRetriever.The.GetLocalizedValue("MEMORY_EXCEPTION") + Environment.NewLine;
            }
            else
            {
                message = StringRetriever.The.GetLocalizedValue("UNKNOWN_EXCEPTION") + Environment.NewLine;
            }
            // Overload resolution prefers the Show(IErrorMessage) declared in this class over the
            // override, so a system exception always turns off later windows.
            Show(new FatalError(message));
        }

        /// <summary>
        /// Reports a string table that failed to load.
        /// </summary>
        public void Show(ErrorMessageLevel level, string text)
        {
            Show(new LocalizationError(text));
        }

        /// <summary>
        /// Reached with messages that do not match IErrorMessage, or through a DialogBox reference.
        /// base.Show checks EnableNewWindows again.
        /// </summary>
        public override void Show(IMessage errorMessage)
        {
            if (WindowUtils.EnableNewWindows)
            {
                WindowUtils.HideAllDialogWindows();
                base.Show(errorMessage);
            }
        }
    }
}
