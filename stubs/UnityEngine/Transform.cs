// Plain stand-in for the Unity engine: the transform hierarchy (local pose, world pose through the
// parents), with only what the game's scripts and the hosts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (_parent != null)
                    _parent.children.Remove(this);
                // Unity's parent setter also keeps the world scale by changing localScale. It also
                // sends OnEnable or OnDisable when the new parent changes whether the object is
                // active. This stub does neither.
                _parent = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? w : _parent.TransformPoint(w);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null)
                p = _parent.InverseTransformPoint(p);
            Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(l.x / localScale.x, l.y / localScale.y, l.z / localScale.z);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Vector3 t = new Vector3(x, y, z);
            position += relativeTo == Space.Self ? rotation * t : t;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
                rotation = Quaternion.LookRotation(direction);
        }
    }
}
