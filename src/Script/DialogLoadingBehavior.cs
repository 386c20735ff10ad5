/*
 * Moves a newly spawned dialog in front of the main camera, or the current camera if there is no
 * main one. Start aims the dialog at a point below the camera and sets a starting tilt. It then
 * starts MoveWithEase, which eases the position with EaseFunction and turns the rotation at a
 * steady rate. Without a camera the dialog stays where it spawned.
 */
using System.Collections;
using UnityEngine;

namespace UIComponents.Script
{
    class DialogLoadingBehavior : MonoBehaviour
    {
        [SerializeField]
        private float DialogTiltAngle_start = 30.0f;
        [SerializeField]
        private float DialogTiltAngle_end = -10.0f;
        [SerializeField]
        private float OptimalDistance = 1.0f;

        Camera m_camera;
        void Start()
        {
            m_camera = Camera.main != null ? Camera.main : Camera.current;
            if (m_camera != null)
            {
                RectTransform mainRect = gameObject.GetComponentInChildren<RectTransform>();
                // This is the height after local scale. For example, a 400-unit rect at scale
                // 0.001 gives 0.4, so dest sits 0.2 below the camera.
                float trueHeight = mainRect.rect.height * mainRect.localScale.y;
                Vector3 dest = m_camera.transform.position - new Vector3(0, trueHeight / 2, 0);
                Vector3 camDir = m_camera.transform.forward.normalized;

                transform.LookAt(dest);
                // LookAt supplies the yaw and roll toward dest. The pitch is replaced by the end
                // tilt for the target pose, and by the start tilt for the opening pose set on the
                // next line.
                Quaternion faceUserRot = Quaternion.Euler(DialogTiltAngle_end, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                transform.rotation = Quaternion.Euler(DialogTiltAngle_start, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                // The camera's forward has its vertical part dropped, so the dialog stops
                // OptimalDistance out from dest at dest's height.
                Vector3 endPos = dest + Vector3.Scale(camDir, new Vector3(1, 0, 1)).normalized * OptimalDistance;
                float duration = CalcDuration(Vector3.Scale(dest - transform.position, new Vector3(1, 0, 1)).magnitude);
                StartCoroutine(MoveWithEase(transform.position, endPos, transform.rotation, faceUserRot, duration));
            }
        }
        IEnumerator MoveWithEase(Vector3 startPosition, Vector3 endPosition, Quaternion startRotation, Quaternion endRotation, float duration)
        {
            for (float time = 0; time <= duration; time += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(startPosition, endPosition, EaseFunction(time / duration));
                transform.rotation = Quaternion.Slerp(startRotation, endRotation, time / duration);
                yield return null;
            }
        }

        private static float EaseFunction(float x)
        {
            if (x < 0.5f)
            {
                return 2 * x * x;
            }
            else
            {
                return 1 - Mathf.Pow(-2 * x + 2, 2) / 2;
            }
        }

        /// <summary>
        /// The duration grows with horizontal distance and starts from about 0.5 seconds, so
        /// MoveWithEase never divides by zero. For example, 5 units gives 0.1926 * 5 + 0.5014 ≈
        /// 1.46 s.
        /// </summary>
        private static float CalcDuration(float x)
        {
            return 0.1926f * x + 0.5014f;
        }
    }
}
