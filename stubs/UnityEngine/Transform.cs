// A plain stand-in for Unity's Transform and RectTransform, which no registry serves: not Unity
// itself. Positions are kept without rotation or scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        internal Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 world = position;

            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = _parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }

            if (_worldPositionStays)
            {
                localPosition = parent == null ? world : world - parent.position;
            }
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        /// <summary>
        /// Only a direct child's exact name matches here, while Unity's Find also follows a path
        /// such as "a/b" down through children.
        /// </summary>
        public Transform Find(string _name)
        {
            foreach (Transform child in children)
            {
                if (child.name == _name)
                {
                    return child;
                }
            }
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// It starts at zero here, while a new RectTransform in Unity is 100 by 100.
        /// </summary>
        public Vector2 sizeDelta;

        /// <summary>
        /// Here this is localPosition itself; in Unity the two differ by where the anchors sit in
        /// the parent.
        /// </summary>
        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        /// <summary>
        /// The lower left edge against the anchors; setting it moves that edge alone.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return new Vector2(localPosition.x - sizeDelta.x * pivot.x, localPosition.y - sizeDelta.y * pivot.y); }
            set
            {
                Vector2 old = offsetMin;
                float x = value.x - old.x;
                float y = value.y - old.y;
                sizeDelta = new Vector2(sizeDelta.x - x, sizeDelta.y - y);
                localPosition.x += x * (1.0f - pivot.x);
                localPosition.y += y * (1.0f - pivot.y);
            }
        }

        /// <summary>
        /// The upper right edge against the anchors; setting it moves that edge alone.
        /// </summary>
        public Vector2 offsetMax
        {
            get { return new Vector2(localPosition.x + sizeDelta.x * (1.0f - pivot.x), localPosition.y + sizeDelta.y * (1.0f - pivot.y)); }
            set
            {
                Vector2 old = offsetMax;
                float x = value.x - old.x;
                float y = value.y - old.y;
                sizeDelta = new Vector2(sizeDelta.x + x, sizeDelta.y + y);
                localPosition.x += x * pivot.x;
                localPosition.y += y * pivot.y;
            }
        }

        /// <summary>
        /// The size is the parent's, scaled by the anchors' span, plus sizeDelta; the position is
        /// the lower left corner against the pivot.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentSize();
                float width = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float height = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis _axis, float _size)
        {
            Vector2 parentSize = ParentSize();
            if (_axis == Axis.Horizontal)
            {
                sizeDelta.x = _size - parentSize.x * (anchorMax.x - anchorMin.x);
            }
            else
            {
                sizeDelta.y = _size - parentSize.y * (anchorMax.y - anchorMin.y);
            }
        }

        private Vector2 ParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect size = parentRect.rect;
            return new Vector2(size.width, size.height);
        }
    }
}
