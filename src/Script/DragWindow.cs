/*
 * Lets a pointer drag move a group of windows together. OnBeginDrag raises the static
 * OnDragStarted event, adds FaceCamera to each window, and places the UIDraggingDummy object at
 * the pointer's world point on the first window. OnDrag moves every window by the distance that
 * dummy has travelled since the last applied step. OnEndDrag raises OnDragEnded and removes the
 * FaceCamera components again.
 */
using ControllerMenuExt.Scripts.Tools.MeasureTool;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIComponents.Script
{
    public class DragWindow : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private List<RectTransform> m_windowsToDrag;
        GameObject m_dummy;
        private Vector3 m_lastPointerPosition;

        public static event Action OnDragStarted;
        public static event Action OnDragEnded;

        // Start is called before the first frame update
        void Start()
        {
            // The drag methods need this scene object; it is looked up by name only once.
            m_dummy = GameObject.Find("UIDraggingDummy");
        }

        private void WindowsFaceCamera()
        {
            // Only the first window gets a rotating FaceCamera; the others have m_shouldRotate
            // turned off.
            m_windowsToDrag[0].gameObject.AddComponent<FaceCamera>();
            for (int i = 1; i < m_windowsToDrag.Count; i++)
            {
                m_windowsToDrag[i].gameObject.AddComponent<FaceCamera>().m_shouldRotate = false;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            OnDragStarted?.Invoke();
            WindowsFaceCamera();
            Vector3 worldPoint;
            if (m_windowsToDrag[0] != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(m_windowsToDrag[0], eventData.position, eventData.pressEventCamera, out worldPoint))
            {
                m_dummy.transform.position = worldPoint;
                m_lastPointerPosition = worldPoint;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {

            // OnDrag itself never moves the dummy. It only reads how far the dummy has moved since
            // the last applied step.
            Vector3 delta;
            delta.x = m_dummy.transform.position.x - m_lastPointerPosition.x;
            delta.y = m_dummy.transform.position.y - m_lastPointerPosition.y;
            delta.z = m_dummy.transform.position.z - m_lastPointerPosition.z;

            // The last position is only updated when a step is applied, so small moves add up. For
            // example, 0.004 per frame becomes 0.012 after three frames, which passes the 0.01
            // threshold.
            if (Math.Abs(delta.x) > 0.01 || Math.Abs(delta.y) > 0.01 || Math.Abs(delta.z) > 0.01)
            {

                m_windowsToDrag.ForEach(x => x.position += delta);
                m_lastPointerPosition = m_dummy.transform.position;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            OnDragEnded?.Invoke();
            m_windowsToDrag.ForEach(x => Destroy(x.gameObject.GetComponent<FaceCamera>()));
        }
    }
}
