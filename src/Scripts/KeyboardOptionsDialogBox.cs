/*
 * Shows a keyboard-shortcut help strip at the bottom of the screen as an immediate-mode window. It
 * is a singleton created lazily through The and tagged "DialogBox". Show builds the localized
 * message text once. OnGUI redraws the window each frame until the "got it" button calls Hide,
 * which destroys the object. Like the other dialogs, it only opens while
 * WindowUtils.EnableNewWindows is set.
 */
using Interfaces.Scripts;
using System;
using System.Linq;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;

namespace UIComponents.Scripts
{

    public class KeyboardOptionsDialogBox : MonoBehaviour, IDialogBox
    {
        /// <summary>
        /// Set by Show and cleared by Hide. OnGUI draws only while it is true.
        /// </summary>
        protected bool m_showDialog;
        private static KeyboardOptionsDialogBox the;

        private string m_message;

        public void Hide()
        {
            if (m_showDialog)
            {
                m_showDialog = false;
                Destroy(gameObject);
            }
        }

        public static KeyboardOptionsDialogBox The
        {
            get
            {
                if (the == null)
                {
                    the = new GameObject("KeyboardOptions").AddComponent<KeyboardOptionsDialogBox>();
                    the.tag = "DialogBox";
                }
                return the;
            }
        }

        private KeyboardOptionsDialogBox()
        {
        }

        private void OnGUI()
        {
            if (m_showDialog)
            {
                UnityEngine.GUI.Window(0, GetWindowRect(), DialogWindow, StringRetriever.The.GetLocalizedValue("KEYBOARD_OPTIONS_TITLE"));
            }
        }

        private Rect GetWindowRect()
        {
            // A full-width strip with 10-pixel side margins, 130 pixels tall and 5 pixels above
            // the bottom edge. For example, on a 1920 × 1080 screen this is (10, 945, 1900, 130).
            return new Rect(10, Screen.height - 135, Screen.width - 20, 130);
        }

        public void Show()
        {
            if (WindowUtils.EnableNewWindows)
            {
                WindowUtils.HideAllDialogWindows();
                // The text is built on every Show but only stored when the dialog is not already
                // showing.
                string messageText = GetMessageText();
                if (!m_showDialog)
                {
                    m_message = messageText;

                    m_showDialog = true;
                }
            }
        }

        private string GetMessageText()
        {
            StringRetriever strRet = StringRetriever.The;

            // One line per shortcut key, each followed by its localized description.
            return String.Concat(" Q  - ", strRet.GetLocalizedValue("KEYBOARD_Q_SINGLE_DOUBLE_SIDED_MATERIAL"), "\n E  - ", strRet.GetLocalizedValue("KEYBOARD_E_ERASE_MARKUP"), "\nU/I - ", strRet.GetLocalizedValue("KEYBOARD_U_I_METALLIC_LEVEL"), "\nJ/K - ", strRet.GetLocalizedValue("KEYBOARD_J_K_SMOOTHNESS_LEVEL"), "\nT - ", strRet.GetLocalizedValue("KEYBOARD_T_DISABLE_TUTORIAL"));
        }

        private void DialogWindow(int windowID)
        {
            UnityEngine.GUI.skin.box.focused.background = Texture2D.blackTexture;
            UnityEngine.GUI.FocusWindow(0);
            GUIStyle headingStyle = new GUIStyle(UnityEngine.GUI.skin.label);
            headingStyle.fontStyle = FontStyle.Bold;
            GUILayout.BeginVertical();
            UIComponents.Script.GUIUtils.AddLabel(m_message, null);
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            // MaxWidth stops the button from stretching across the whole strip.
            if (GUILayout.Button(StringRetriever.The.GetLocalizedValue("GOT_IT_BUTTON_TEXT"), GUILayout.MaxWidth(100)))
            {
                Hide();
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }
    }
}
