/*
 * Adds SetPadding to buttons, which insets the button's own RectTransform from its parent's edges
 * through SetMargin.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace ValvaTix.UI
{
    public static class ButtonExtensions
    {
        public static void SetPadding(this Button _button, float _left, float _top, float _right, float _bottom)
        {
            RectTransform rect = _button.transform as RectTransform;
            rect.SetMargin(_left, _top, _right, _bottom);
        }
    }
}
