// Stand-in for the Unity engine: transforms in world values, written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        /// <summary>
        /// Keeps the parent's child list; moving a parent does not move its children.
        /// </summary>
        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                m_parent?.m_children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Turns forward (+z) toward the point, keeping up as near +y as it can.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            double yaw = Math.Atan2(direction.x, direction.z);
            double pitch = -Math.Atan2(direction.y, Math.Sqrt(direction.x * direction.x + direction.z * direction.z));
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point's ray runs along +z through (x, y); false when it is parallel to the
        /// rectangle's plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, 0);
            Vector3 normal = rect.forward;
            worldPoint = origin;
            if (Math.Abs(normal.z) < 1e-6f)
            {
                return false;
            }
            Vector3 toPlane = rect.position - origin;
            float distance = (toPlane.x * normal.x + toPlane.y * normal.y + toPlane.z * normal.z) / normal.z;
            worldPoint = origin + new Vector3(0, 0, distance);
            return true;
        }
    }
}
