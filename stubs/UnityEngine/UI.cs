// A plain stand-in for Unity's UnityEngine.UI, which no registry serves: not Unity itself, only
// the members that ValvaTix, its example and its tests call. Nothing is drawn or laid out.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected virtual void Awake()
        {
        }
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced
        }

        public Sprite sprite;
        public Type type;
        public bool fillCenter = true;
    }

    public class Text : Graphic
    {
        public string text;
        public Font font;
        public TextAnchor alignment;
    }

    public class Mask : MonoBehaviour
    {
    }

    public class Selectable : MonoBehaviour
    {
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
    }

    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            BottomToTop
        }

        public RectTransform handleRect;

        public Direction direction { get; private set; }

        /// <summary>
        /// With includeRectLayouts, a change of axis swaps x and y in the layout of this
        /// scrollbar and of everything below it, so a vertical bar stands upright.
        /// </summary>
        public void SetDirection(Direction _direction, bool _includeRectLayouts)
        {
            bool axisChanges = _direction != direction;
            direction = _direction;

            if (_includeRectLayouts && axisChanges)
            {
                FlipAxes(transform as RectTransform);
            }
        }

        private static void FlipAxes(RectTransform _rect)
        {
            _rect.anchorMin = new Vector2(_rect.anchorMin.y, _rect.anchorMin.x);
            _rect.anchorMax = new Vector2(_rect.anchorMax.y, _rect.anchorMax.x);
            _rect.pivot = new Vector2(_rect.pivot.y, _rect.pivot.x);
            _rect.sizeDelta = new Vector2(_rect.sizeDelta.y, _rect.sizeDelta.x);
            Vector3 position = _rect.anchoredPosition3D;
            _rect.anchoredPosition3D = new Vector3(position.y, position.x, position.z);

            for (int i = 0; i < _rect.childCount; i++)
            {
                FlipAxes(_rect.GetChild(i) as RectTransform);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public enum ScrollbarVisibility
        {
            Permanent,
            AutoHideAndExpandViewport
        }

        public RectTransform content;
        public RectTransform viewport;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollbarVisibility horizontalScrollbarVisibility;
        public ScrollbarVisibility verticalScrollbarVisibility;
        public float horizontalScrollbarSpacing;
        public float verticalScrollbarSpacing;
    }
}
