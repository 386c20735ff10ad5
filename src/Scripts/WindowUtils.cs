/*
 * Switches the player window between a fixed 1026x514 splash size and the size it had before, and
 * hides every tagged dialog. SetSplashScreenWindow records the current size in static fields, so
 * it must run before RestoreNormalWindow; otherwise the restore uses the default size. Both
 * methods do nothing in the Editor.
 */
using UnityEngine;
using Interfaces.Scripts;

namespace UIComponents.Scripts
{
    public class WindowUtils
    {
        private const int DEFAULT_WIDTH = 1026;
        private const int DEFAULT_HEIGHT = 514;
        private static int m_width = DEFAULT_WIDTH;
        private static int m_height = DEFAULT_HEIGHT;
        private static bool m_enableNewWindows= true;
        public static bool EnableNewWindows { get { return m_enableNewWindows; } set { m_enableNewWindows = value; } }

        public static void SetSplashScreenWindow()
        {
            if (!Application.isEditor)
            {
                m_width = Screen.width;
                m_height = Screen.height;

                Screen.SetResolution(DEFAULT_WIDTH, DEFAULT_HEIGHT, false);
            }
        }

        public static void RestoreNormalWindow()
        {
            if (!Application.isEditor)
            {
                Screen.SetResolution(m_width, m_height, false);
            }
        }

        public static void HideAllDialogWindows()
        {
            // Only active objects tagged "DialogBox" are found, and each one is hidden only if it
            // carries a component implementing IDialogBox; the rest are skipped.
            GameObject[] dialogs = GameObject.FindGameObjectsWithTag("DialogBox");

            if (dialogs != null)
            {
                foreach (GameObject dialog in dialogs)
                {
                    IDialogBox dialogObject = dialog.GetComponent<IDialogBox>();
                    if (dialogObject != null)
                        dialogObject.Hide();
                }
            }
        }
    }
}
