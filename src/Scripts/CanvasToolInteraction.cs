/*
 * Handles a flippable two-sided canvas tool and its done button. The done button raises the static
 * ClickDoneButton event and then destroys the parent object one frame later. A flip runs
 * FlipFrontDialog, then FlipBackDialog, and finally swaps the canvas and transform fields so the
 * visible face becomes the front. Both canvases must be assigned, because the transforms cached in
 * Start are used by both halves of the flip.
 */
using System.Collections;
using System.Threading;
using UnityEngine;

namespace UIComponents.Scripts
{
    public class CanvasToolInteraction : MonoBehaviour
    {
        /// <summary>
        /// The event is static, so subscribers hear done clicks from every instance.
        /// </summary>
        public delegate void OnClickDoneButtonEvent();
        public static event OnClickDoneButtonEvent ClickDoneButton;

        [SerializeField]
        private GameObject m_frontCanvas;
        [SerializeField]
        private GameObject m_backCanvas;
        [SerializeField]
        private float m_angle = 90f;

        private RectTransform m_frontTransform;
        private RectTransform m_backTransform;
        private bool m_isFlipping;
        void Start()
        {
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
            // Listeners run before the close is scheduled, while the parent object still exists.
            if (ClickDoneButton != null)
            {
                ClickDoneButton();
            }
            StartCoroutine(CloseDialog());
        }
        IEnumerator CloseDialog()
        {
            yield return null;
            GameObject go = transform.parent.gameObject;
            if (go != null)
            {
                Destroy(go);
            }
        }

        public void OnClickFlipButton()
        {
            // Each half of the flip takes half a second; a click during a flip is ignored.
            if (!m_isFlipping)
            {
                m_isFlipping = true;
                StartCoroutine(FlipFrontDialog(0.5f));
            }
        }

        private void OnDisable()
        {
            // Deactivating the object stops its coroutines, so a flip cut short lets the next start.
            m_isFlipping = false;
        }

        IEnumerator FlipFrontDialog(float duration)
        {
            Quaternion startRotation = m_frontTransform.rotation;

            // The turn is about the local Y axis. With m_angle 90 and easeInQuad, a time fraction
            // of 0.5 gives an eased value of 0.25, which is about 22.5 degrees.
            Quaternion targetRotation = m_frontTransform.rotation * Quaternion.Euler(0, m_angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                m_frontTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeInQuad(time / duration));

                yield return null;
            }
            // The back face is pre-turned by m_angle, so after its own animation it is 2 × m_angle
            // from where it started.
            m_backTransform.rotation *= Quaternion.Euler(0, m_angle, 0);
            foreach (Transform child in m_frontCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }
            foreach (Transform child in m_backCanvas.transform)
            {
                child.gameObject.SetActive(true);
            }

            // A new coroutine finishes the flip, and m_isFlipping stays set until that coroutine
            // ends.
            StartCoroutine(FlipBackDialog(0.5f));
        }

        IEnumerator FlipBackDialog(float duration)
        {
            // As on the note card, the roles swap after each flip, but every flip turns the same
            // way by m_angle.
            Quaternion startRotation = m_backTransform.rotation;

            Quaternion targetRotation = m_backTransform.rotation * Quaternion.Euler(0, m_angle, 0);

            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                m_backTransform.rotation = Quaternion.Slerp(startRotation, targetRotation, easeOutQuad(time / duration));

                yield return null;
            }

            // The old front is now hidden; this gives it the same total turn of twice m_angle.
            m_frontTransform.rotation *= Quaternion.Euler(0, m_angle, 0);
            // Swaps the faces: the one now showing becomes the front for the next flip.
            m_frontCanvas = Interlocked.Exchange(ref m_backCanvas, m_frontCanvas);
            // The cached transforms are swapped along with the canvases, so the next flip animates
            // the face that is now visible.
            m_frontTransform = Interlocked.Exchange(ref m_backTransform, m_frontTransform);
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
