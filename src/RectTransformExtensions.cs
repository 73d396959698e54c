/*
 * Extension methods that set a RectTransform's anchors, pivot, size and edge offsets from the
 * Anchor and Pivot enums and plain numbers. The point anchors put anchorMin and anchorMax on the
 * same spot, so the rect keeps its own size, which SetWidth and SetHeight then set. The stretch
 * anchors spread one or both axes across the parent, and the margin methods then set the inset
 * from each parent edge. Margins are given as positive insets and converted into the sign
 * convention of offsetMin and offsetMax.
 */
using UnityEngine;

namespace ValvaTix
{
    public static class RectTransformExtensions
    {
        public static void SetAnchor(this RectTransform _rect, Anchor _anchor)
        {
            // An Anchor value without a case here leaves both anchors as they were.
            switch (_anchor)
            {
                case Anchor.TopLeft:
                    // The chained assignment puts both anchors on one point in the parent's
                    // normalized space, where (0, 0) is bottom-left and (0, 1) is top-left.
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.0f, 1.0f);
                    break;

                case Anchor.TopCenter:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.5f, 1.0f);
                    break;

                case Anchor.TopRight:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(1.0f, 1.0f);
                    break;

                case Anchor.MiddleLeft:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.0f, 0.5f);
                    break;

                case Anchor.MiddleCenter:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.5f, 0.5f);
                    break;

                case Anchor.MiddleRight:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(1.0f, 0.5f);
                    break;

                case Anchor.BottomLeft:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.0f, 0.0f);
                    break;

                case Anchor.BottomCenter:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(0.5f, 0.0f);
                    break;

                case Anchor.BottomRight:
                    _rect.anchorMax = _rect.anchorMin = new Vector2(1.0f, 0.0f);
                    break;

                case Anchor.TopStretch:
                    // Horizontal stretch: x spans 0 to 1, so the width follows the parent while
                    // the height still comes from sizeDelta.
                    _rect.anchorMin = new Vector2(0.0f, 1.0f);
                    _rect.anchorMax = new Vector2(1.0f, 1.0f);
                    break;

                case Anchor.MiddleStretch:
                    _rect.anchorMin = new Vector2(0.0f, 0.5f);
                    _rect.anchorMax = new Vector2(1.0f, 0.5f);
                    break;

                case Anchor.BottomStretch:
                    _rect.anchorMin = new Vector2(0.0f, 0.0f);
                    _rect.anchorMax = new Vector2(1.0f, 0.0f);
                    break;

                case Anchor.StretchLeft:
                    // Vertical stretch: y spans 0 to 1, so the height follows the parent while the
                    // width still comes from sizeDelta.
                    _rect.anchorMin = new Vector2(0.0f, 0.0f);
                    _rect.anchorMax = new Vector2(0.0f, 1.0f);
                    break;

                case Anchor.StretchCenter:
                    _rect.anchorMin = new Vector2(0.5f, 0.0f);
                    _rect.anchorMax = new Vector2(0.5f, 1.0f);
                    break;

                case Anchor.StretchRight:
                    _rect.anchorMin = new Vector2(1.0f, 0.0f);
                    _rect.anchorMax = new Vector2(1.0f, 1.0f);
                    break;

                case Anchor.Stretch:
                    // Both axes stretch, so the rect's size is the parent's size adjusted by its
                    // offsets.
                    _rect.anchorMin = new Vector2(0.0f, 0.0f);
                    _rect.anchorMax = new Vector2(1.0f, 1.0f);
                    break;
            }
        }

        public static void SetWidth(this RectTransform _rect, float _width)
        {
            // SetSizeWithCurrentAnchors works out sizeDelta from the anchors as they are now, so
            // the rect ends up this wide even on a stretched axis. Call it after SetAnchor,
            // because anchors changed afterwards alter the width again.
            _rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _width);
        }

        public static void SetHeight(this RectTransform _rect, float _height)
        {
            // As with SetWidth, the result depends on the anchors at call time, so set anchors
            // first.
            _rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _height);
        }

        public static void SetMargin(this RectTransform _rect, float _left, float _top, float _right, float _bottom)
        {
            // offsetMin is the lower-left corner's offset from its anchor and offsetMax is the
            // upper-right one's. Right and top are negated so that positive values move those
            // edges inward, e.g. SetMargin(0, 0, 17, 0) on a stretched rect leaves 17 units free
            // at the right.
            _rect.offsetMin = new Vector2(_left, _bottom);
            _rect.offsetMax = new Vector2(-_right, -_top);
        }

        public static void SetHorizontalMargin(this RectTransform _rect, float _left, float _right)
        {
            // The vertical offsets are copied back in so only the horizontal insets change.
            _rect.offsetMin = new Vector2(_left, _rect.offsetMin.y);
            _rect.offsetMax = new Vector2(-_right, _rect.offsetMax.y);
        }

        public static void SetVerticalMargin(this RectTransform _rect, float _top, float _bottom)
        {
            // The horizontal offsets are copied back in so only the vertical insets change.
            _rect.offsetMin = new Vector2(_rect.offsetMin.x, _bottom);
            _rect.offsetMax = new Vector2(_rect.offsetMax.x, -_top);
        }

        public static void SetPivot(this RectTransform _rect, Pivot _pivot)
        {
            // The pivot is normalized within the rect itself; a Pivot value without a case leaves
            // it unchanged.
            switch (_pivot)
            {
                case Pivot.Center:
                    _rect.pivot = new Vector2(0.5f, 0.5f);
                    break;

                case Pivot.TopLeft:
                    _rect.pivot = new Vector2(0.0f, 1.0f);
                    break;

                case Pivot.Top:
                    _rect.pivot = new Vector2(0.5f, 1.0f);
                    break;

                case Pivot.TopRight:
                    _rect.pivot = new Vector2(1.0f, 1.0f);
                    break;

                case Pivot.Left:
                    _rect.pivot = new Vector2(0.0f, 0.5f);
                    break;

                case Pivot.Right:
                    _rect.pivot = new Vector2(1.0f, 0.5f);
                    break;

                case Pivot.BottomLeft:
                    _rect.pivot = new Vector2(0.0f, 0.0f);
                    break;

                case Pivot.Bottom:
                    _rect.pivot = new Vector2(0.5f, 0.0f);
                    break;

                case Pivot.BottomRight:
                    _rect.pivot = new Vector2(1.0f, 0.0f);
                    break;
            }
        }
    }
}
