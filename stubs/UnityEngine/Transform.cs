// Stand-in for the Unity engine: the transform hierarchy, kept in local values and composed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by name only, unlike Unity, which also accepts a path with '/'.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.TransformPoint(q);
        }
        Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = parent == null ? p : parent.InverseTransformPoint(p);
            return Vector3.Divide(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
        }
        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
        }

        public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            if (direction.magnitude > 1e-5f) rotation = Quaternion.LookRotation(direction);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Stored on its own and never moves the transform, unlike Unity, where it sets the local
        /// position.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector3 anchoredPosition3D => anchoredPosition;
    }
}
