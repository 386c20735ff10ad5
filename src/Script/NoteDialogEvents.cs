/*
 * Flips a two-sided note card in two animated halves. First the front face turns by an eased-in
 * angle. Then the back face is pre-turned, the children of both faces swap visibility, and the
 * back turns again with ease-out. When the flip ends, the two face references swap and m_direction
 * changes sign, so the next flip turns the other way. m_isFlipping ties the three coroutines
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UIComponents.Scripts;
using UnityEngine;

namespace UIComponents.Script
{
    class NoteDialogEvents : MonoBehaviour
    {
        [SerializeField]
        private GameObject frontCanvas;
        [SerializeField]
        private GameObject backCanvas;

        /// <summary>
        /// Either +1 or -1. It multiplies the 90 degree step, so the flips alternate between
        /// turning right and turning left.
        /// </summary>
        private int m_direction = 1;
        private bool m_isFlipping;

        Camera m_camera;

        GameObject m_currentFrontCanvas;
        GameObject m_currentBackCanvas;
        void Start()
        {
            m_camera = Camera.main != null ? Camera.main : Camera.current;
            m_currentFrontCanvas = frontCanvas;
            m_currentBackCanvas = backCanvas;
        }

        public void OnClickDoneButton()
        {
            StartCoroutine(CloseDialog());
        }
        IEnumerator CloseDialog()
        {
            // Waits one frame, so the object is destroyed after the current click handling has
            // returned.
            yield return null;
            Destroy(gameObject);
        }

        public void OnClickFlipButton()
        {
            // A 90 degree turn in half a second; a second click during a flip is ignored.
            if (!m_isFlipping)
            {
                m_isFlipping = true;
                StartCoroutine(FlipFrontDialog(m_direction * 90f, 0.5f));
            }
        }

        private void OnDisable()
        {
            // Deactivating the object stops its coroutines, so a flip cut short lets the next start.
            m_isFlipping = false;
        }

        IEnumerator FlipFrontDialog(float angle, float duration)
        {
            RectTransform frontTransform = m_currentFrontCanvas.GetComponent<RectTransform>();
            RectTransform backTransform = m_currentBackCanvas.GetComponent<RectTransform>();
            Quaternion startRotation = frontTransform.rotation;

            Quaternion targetRotation = frontTransform.rotation * Quaternion.Euler(0, angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                frontTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeInQuad(time / duration));

                yield return null;
            }
            // The back face is turned by the same angle here. Its own animation then turns it once
            // more, so it ends twice the angle from where it started.
            backTransform.rotation *= Quaternion.Euler(0, angle, 0);
            foreach (Transform child in m_currentFrontCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }
            foreach (Transform child in m_currentBackCanvas.transform)
            {
                child.gameObject.SetActive(true);
            }

            // This runs as a separate coroutine, and m_isFlipping stays set until that coroutine
            // finishes.
            StartCoroutine(FlipBackDialog(angle, 0.5f));
        }

        IEnumerator FlipBackDialog(float angle, float duration)
        {
            RectTransform frontTransform = m_currentFrontCanvas.GetComponent<RectTransform>();
            RectTransform backTransform = m_currentBackCanvas.GetComponent<RectTransform>();
            Quaternion startRotation = backTransform.rotation;

            Quaternion targetRotation = backTransform.rotation * Quaternion.Euler(0, angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                backTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeOutQuad(time / duration));

                yield return null;
            }
            // This brings the old front, which is now hidden, to the same total turn of twice the
            // angle.
            frontTransform.rotation *= Quaternion.Euler(0, angle, 0);
            // Interlocked.Exchange is used as a swap here: the back field receives the old front,
            // and the old back is returned into the front field.
            m_currentFrontCanvas = Interlocked.Exchange(ref m_currentBackCanvas, m_currentFrontCanvas);
            m_direction *= -1;
            m_isFlipping = false;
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
