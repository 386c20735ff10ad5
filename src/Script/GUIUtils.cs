/*
 * Draws one text label centred horizontally inside an immediate-mode GUI layout, so it must be
 * called from OnGUI code. With a null style, the default label style is used.
 */
using UnityEngine;

namespace UIComponents.Script
{
    internal class GUIUtils
    {
        internal static void AddLabel(string text, GUIStyle headingStyle)
        {
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (headingStyle != null)
            {
                GUILayout.Label(text, headingStyle);
            }
            else
            {
                GUILayout.Label(text);
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }
    }
}
