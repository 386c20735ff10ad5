using UnityEngine;

namespace ControllerMenuExt.Scripts.Tools.MeasureTool
{
    /// <summary>
    /// Turns its object to face the main camera every frame while m_shouldRotate is true.
    /// </summary>
    public class FaceCamera : MonoBehaviour
    {
        public bool m_shouldRotate = true;

        private void Update()
        {
            if (m_shouldRotate && Camera.main != null)
            {
                transform.LookAt(Camera.main.transform.position);
            }
        }
    }
}
