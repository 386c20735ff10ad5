using System.Collections;
using UnityEngine;

namespace UIComponents.Scripts
{
    /// <summary>
    /// Flip and close behaviour for a tool canvas with a front and back face, turning by a fixed,
    /// configurable angle.
    /// </summary>
    public class CanvasToolInteraction : MonoBehaviour
    {
        public delegate void OnClickDoneButtonEvent();
        /// <summary>
        /// Raised before closing so listeners run while the dialog still exists.
        /// </summary>
        public static event OnClickDoneButtonEvent ClickDoneButton;

        [SerializeField]
        private GameObject m_frontCanvas;
        [SerializeField]
        private GameObject m_backCanvas;
        [SerializeField]
        private float m_angle = 90f;

        private RectTransform m_frontTransform;
        private RectTransform m_backTransform;
        void Start()
        {
            // Either canvas may be left unassigned, but flipping then fails on the missing
            // transform.
            if (m_frontCanvas != null)
            {
                m_frontTransform = m_frontCanvas.GetComponent<RectTransform>();
            }
            if (m_backCanvas != null)
            {
                m_backTransform = m_backCanvas.GetComponent<RectTransform>();
            }
        }
        public void OnClickDoneButton()
        {
            if (ClickDoneButton != null)
            {
                ClickDoneButton();
            }
            StartCoroutine(CloseDialog());
        }
        IEnumerator CloseDialog()
        {
            yield return null;
            // The parent object is destroyed, not this one, so this component must sit under the
            // dialog root. If this object has no parent, transform.parent is null and the lookup
            // throws.
            GameObject go = transform.parent.gameObject;
            if (go != null)
            {
                Destroy(go);
            }
        }

        public void OnClickFlipButton()
        {
            // Each half of the flip takes half a second.
            StartCoroutine(FlipFrontDialog(0.5f));
        }

        IEnumerator FlipFrontDialog(float duration)
        {
            Quaternion startRotation = m_frontTransform.rotation;

            Quaternion targetRotation = m_frontTransform.rotation * Quaternion.Euler(0, m_angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                m_frontTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeInQuad(time / duration));

                yield return null;
            }
            // The back is pre-rotated to match before its children are shown.
            m_backTransform.rotation *= Quaternion.Euler(0, m_angle, 0);
            foreach (Transform child in m_frontCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }
            foreach (Transform child in m_backCanvas.transform)
            {
                child.gameObject.SetActive(true);
            }

            StartCoroutine(FlipBackDialog(0.5f));
        }

        IEnumerator FlipBackDialog(float duration)
        {
            // Unlike the note card, roles never swap here, so every flip turns the same way by
            // m_angle and the front face is always the one hidden first.
            Quaternion startRotation = m_backTransform.rotation;

            Quaternion targetRotation = m_backTransform.rotation * Quaternion.Euler(0, m_angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                m_backTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeOutQuad(time / duration));

                yield return null;
            }

            // Realigns the front with the back so both faces share a rotation for the next flip.
            m_frontTransform.rotation *= Quaternion.Euler(0, m_angle, 0);
        }

        private static float easeInQuad(float x)
        {
            return x * x;
        }
        private static float easeOutQuad(float x)
        {
            return 1 - (1 - x) * (1 - x);
        }
    }
}
