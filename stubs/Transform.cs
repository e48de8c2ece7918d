// A stand-in for the Unity engine, not the engine: the transform tree, with only the members that
// the project calls. Rotation is stored, not applied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, scale and the place of an object in the scene's tree.
    /// </summary>
    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();

        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal List<Transform> Siblings => parentTransform == null ? roots : parentTransform.children;

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
        }

        /// <summary>
        /// Keeps the world position and scale, as the engine's SetParent(parent) does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldScale = lossyScale;
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
            localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
            position = worldPosition;
        }

        public void SetAsFirstSibling()
        {
            Siblings.Remove(this);
            Siblings.Insert(0, this);
        }

        /// <summary>
        /// Only direct children whose name matches exactly are found. Unity's Transform.Find also
        /// accepts a path with '/' that searches further down the tree.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.Find(child => child.name == childName);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }

    /// <summary>
    /// A UI transform: the anchored position is the local position, measured from the parent's centre.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 offsetMin
        {
            get => new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y);
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += new Vector2(offset.x * (1 - pivot.x), offset.y * (1 - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(anchoredPosition.x + sizeDelta.x * (1 - pivot.x), anchoredPosition.y + sizeDelta.y * (1 - pivot.y));
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += new Vector2(offset.x * pivot.x, offset.y * pivot.y);
            }
        }

        /// <summary>
        /// Its size is the parent rect's size times anchorMax - anchorMin, plus sizeDelta.
        /// </summary>
        public Rect rect
        {
            get
            {
                var parentSize = parent is RectTransform parentRect ? new Vector2(parentRect.rect.width, parentRect.rect.height) : Vector2.zero;
                var width = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                var height = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(width, height);
            }
        }
    }
}
