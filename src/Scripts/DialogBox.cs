/*
 * Shows a single immediate-mode message window built from an IMessage: a bold heading, a body, and
 * a row of buttons. Access goes through The, which creates the component when needed. Show only
 * works while WindowUtils.EnableNewWindows is set. OnGUI draws the window every frame, and Hide
 * destroys the whole object.
 */
using Interfaces.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class DialogBox : MonoBehaviour, IDialogBox
    {
        protected IMessage m_message;
        protected bool m_showDialog;
        private static DialogBox the;
        public static DialogBox The
        {
            get
            {
                if (the == null)
                {
                    // Created lazily on a new object; Hide destroys that object, so a later call
                    // creates a new one.
                    the = new GameObject("Message").AddComponent<DialogBox>();
                }
                return the;
            }
        }

        /// <summary>
        /// The constructor is protected, so other code gets instances through The or AddComponent,
        /// not through new.
        /// </summary>
        protected DialogBox()
        {
        }  

        public void Hide()
        {
            if (m_showDialog)
            {
                m_showDialog = false;
                Destroy(gameObject);
            }
        }

        public virtual void Show(IMessage errorMessage)
        {
            if (WindowUtils.EnableNewWindows) {
                WindowUtils.HideAllDialogWindows();
                // If m_showDialog is still set after HideAllDialogWindows, the new message is
                // dropped and the one already shown stays.
                if (!m_showDialog)
                {
                    m_message = errorMessage;
                    m_showDialog = true;
                    ErrorSignBlink.ShowSign();
                }
            }
        }

        private void OnGUI()
        {
            if (m_showDialog)
            {
                UnityEngine.GUI.Window(0, GetWindowRect(), DialogWindow, m_message.MessageTitle);
            }
        }

        private Rect GetWindowRect()
        {
            // Centres a 200 × 300 window using integer division. For example, on a 1920 × 1080
            // screen it sits at (860, 390).
            return new Rect((Screen.width - 200) / 2, (Screen.height - 300) / 2, 200, 300);
        }

        private void DialogWindow(int windowID)
        {
            UnityEngine.GUI.skin.box.focused.background = Texture2D.blackTexture;
            UnityEngine.GUI.FocusWindow(0);
            GUIStyle headingStyle = new GUIStyle(UnityEngine.GUI.skin.label);
            headingStyle.fontStyle = FontStyle.Bold;
            GUILayout.BeginVertical();
            Script.GUIUtils.AddLabel(m_message.HeadingText, headingStyle);
            Script.GUIUtils.AddLabel(m_message.BodyText, null);
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            // Closing is deferred until both layout groups have ended, so Hide never runs in the
            // middle of a group.
            bool shouldClose = false;
            foreach (IGUIButton btn in m_message.ResultButtons)
            {
                if (GUILayout.Button(btn.ButtonText))
                {
                    // A handler that returns false closes the dialog; one that returns true keeps
                    // it open.
                    shouldClose = !btn.ButtonHandler();
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            if (shouldClose)
            {
                Hide();
            }
        }
    }
}
