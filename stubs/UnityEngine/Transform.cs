// Stand-in for the Unity engine: the transform. Local position, rotation and scale compose through
// the parents into the world ones.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Keeps the world position and rotation.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
                // Only the world position and rotation are restored. localScale stays as it was,
                // whereas Unity's parent setter also changes the local scale to keep the world
                // scale.
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return localPosition;
                }
                return m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition);
            }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = m_parent.lossyScale;
                Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            Vector3 way = target.position - position;
            double pitch = -Math.Asin(way.y / way.magnitude);
            double yaw = Math.Atan2(way.x, way.z);
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.name == name);
        }
    }
}
