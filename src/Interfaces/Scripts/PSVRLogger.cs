/*
 * Forwards log text unchanged to Unity's Debug.Log through one static helper.
 */
using UnityEngine;

namespace Interfaces.Scripts
{
    public static class PSVRLogger
    {
        public static void Log(string text)
        {
            Debug.Log(text);
        }
    }
}
