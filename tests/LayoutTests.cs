/*
 * These xUnit tests check the layout helpers on RectTransform and the parts that Utilities builds.
 * The helpers cover anchor and pivot presets, width and height against the current anchors,
 * margins and button padding, and finding a named child's component. The parts are a button, a
 * scrollbar and a scroll view. Most tests place a rect under a fresh 200 by 100 parent and check
 * offsetMin, offsetMax and rect.
 */
using UnityEngine;
using UnityEngine.UI;
using ValvaTix.UI;
using Xunit;

namespace ValvaTix.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// The parent has no parent of its own, so its size is its sizeDelta: exactly 200 by 100,
        /// which its children's anchors then span.
        /// </summary>
        private static RectTransform Parent200x100()
        {
            RectTransform parent = CommonHelper.CreateObject<RectTransform>();
            parent.SetWidth(200.0f);
            parent.SetHeight(100.0f);
            return parent;
        }

        [Fact]
        public void SetAnchorAndSetPivotApplyThePresets()
        {
            RectTransform rect = CommonHelper.CreateObject<RectTransform>();

            // TopRight puts both anchors at the corner (1, 1); StretchLeft spans the left edge
            // from bottom to top.
            rect.SetAnchor(Anchor.TopRight);
            Assert.Equal(new Vector2(1.0f, 1.0f), rect.anchorMin);
            Assert.Equal(new Vector2(1.0f, 1.0f), rect.anchorMax);

            rect.SetAnchor(Anchor.StretchLeft);
            Assert.Equal(new Vector2(0.0f, 0.0f), rect.anchorMin);
            Assert.Equal(new Vector2(0.0f, 1.0f), rect.anchorMax);

            rect.SetPivot(Pivot.BottomRight);
            Assert.Equal(new Vector2(1.0f, 0.0f), rect.pivot);
        }

        [Fact]
        public void SetWidthAndHeightGiveTheSizeAgainstTheCurrentAnchors()
        {
            RectTransform rect = CommonHelper.CreateObject<RectTransform>(Parent200x100());
            // The anchors span the full width and no height. SetWidth(50) therefore gives
            // sizeDelta.x = 50 - 200 * 1 = -150, and SetHeight(30) gives sizeDelta.y = 30 - 100 *
            // 0 = 30.
            rect.SetAnchor(Anchor.MiddleStretch);

            rect.SetWidth(50.0f);
            rect.SetHeight(30.0f);

            Assert.Equal(new Vector2(-150.0f, 30.0f), rect.sizeDelta);
            Assert.Equal(50.0f, rect.rect.width);
            Assert.Equal(30.0f, rect.rect.height);
        }

        [Fact]
        public void MarginsAreInsetsFromTheAnchorEdges()
        {
            RectTransform rect = CommonHelper.CreateObject<RectTransform>(Parent200x100());
            rect.SetAnchor(Anchor.Stretch);

            // The asserts fix the order as left, top, right, bottom: width 200 - 5 - 17 = 178,
            // height 100 - 10 - 20 = 70.
            rect.SetMargin(5.0f, 10.0f, 17.0f, 20.0f);
            Assert.Equal(new Vector2(5.0f, 20.0f), rect.offsetMin);
            Assert.Equal(new Vector2(-17.0f, -10.0f), rect.offsetMax);
            Assert.Equal(178.0f, rect.rect.width);
            Assert.Equal(70.0f, rect.rect.height);

            // Only the x parts change (left 1, right 2); the top and bottom insets of 10 and 20
            // stay.
            rect.SetHorizontalMargin(1.0f, 2.0f);
            Assert.Equal(new Vector2(1.0f, 20.0f), rect.offsetMin);
            Assert.Equal(new Vector2(-2.0f, -10.0f), rect.offsetMax);

            // Top is 3 and bottom is 4, so offsetMin.y becomes 4 and offsetMax.y becomes -3.
            rect.SetVerticalMargin(3.0f, 4.0f);
            Assert.Equal(new Vector2(1.0f, 4.0f), rect.offsetMin);
            Assert.Equal(new Vector2(-2.0f, -3.0f), rect.offsetMax);
        }

        [Fact]
        public void FindGivesAChildsComponentAndWarnsOfAMissingChild()
        {
            RectTransform button = Utilities.CreateButton();
            Text missing = null;

            Assert.Equal("Button", button.Find<Text>("Text").text);
            // A missing child logs this message and gives null rather than throwing.
            Assert.Contains("Missing (Transform) is not exist!", Log.Of(() => missing = button.Find<Text>("Missing")));
            Assert.Null(missing);
        }

        [Fact]
        public void SetPaddingSetsTheButtonsMarginsInItsParent()
        {
            RectTransform buttonRect = Utilities.CreateButton();
            buttonRect.SetParent(Parent200x100(), false);
            buttonRect.SetAnchor(Anchor.Stretch);

            // Padding is called on the Button but sets its rect's insets in the parent, in the
            // order left, top, right, bottom. Width is 200 - 1 - 3 = 196 and height is 100 - 2 - 4
            // = 94.
            buttonRect.GetComponent<Button>().SetPadding(1.0f, 2.0f, 3.0f, 4.0f);

            Assert.Equal(new Vector2(1.0f, 4.0f), buttonRect.offsetMin);
            Assert.Equal(new Vector2(-3.0f, -2.0f), buttonRect.offsetMax);
            Assert.Equal(196.0f, buttonRect.rect.width);
            Assert.Equal(94.0f, buttonRect.rect.height);
        }

        [Fact]
        public void CreateButtonHasALabelAndAHitAreaAbove()
        {
            RectTransform root = Utilities.CreateButton();
            Button button = root.GetComponent<Button>();
            Text text = root.Find<Text>("Text");

            Assert.Equal(160.0f, root.rect.width);
            Assert.Equal(30.0f, root.rect.height);
            Assert.Same(root.GetComponent<Image>(), button.targetGraphic);
            Assert.Equal("Arial", text.font.name);
            Assert.Equal(TextAnchor.MiddleCenter, text.alignment);
            // The label is as wide as the 160 button.
            Assert.Equal(160.0f, text.rectTransform.rect.width);
            // The hit area is the second child, after the label, and is a fully transparent image.
            Assert.Equal("Hit Area", root.GetChild(1).name);
            Assert.Equal(0.0f, root.Find<Image>("Hit Area").color.a);
        }

        [Fact]
        public void CreateScrollbarHasAHandleInItsSlidingArea()
        {
            RectTransform root = Utilities.CreateScrollbar();
            Scrollbar scrollbar = root.GetComponent<Scrollbar>();
            RectTransform slidingArea = root.Find<RectTransform>("Sliding Area");

            Assert.Equal(160.0f, root.rect.width);
            Assert.Equal(20.0f, root.rect.height);
            // The sliding area is 20 narrower than the 160 bar.
            Assert.Equal(140.0f, slidingArea.rect.width);
            Assert.Same(slidingArea, scrollbar.handleRect.parent);
            Assert.Same(scrollbar.handleRect.GetComponent<Image>(), scrollbar.targetGraphic);
            // A fifth of the sliding area, widened by the -10 margins on each side: 28 + 20.
            Assert.Equal(48.0f, scrollbar.handleRect.rect.width);
            // The handle is as high as the bar.
            Assert.Equal(20.0f, scrollbar.handleRect.rect.height);
        }

        [Fact]
        public void CreateScrollViewWiresViewportContentAndBarsToItsScrollRect()
        {
            RectTransform root = Utilities.CreateScrollView();
            ScrollRect scrollRect = root.GetComponent<ScrollRect>();
            RectTransform viewport = root.Find<RectTransform>("Viewport");
            RectTransform horizontal = root.Find<RectTransform>("Scrollbar Horizontal");
            RectTransform vertical = root.Find<RectTransform>("Scrollbar Vertical");

            Assert.Same(viewport, scrollRect.viewport);
            Assert.NotNull(viewport.GetComponent<Mask>());
            // The viewport stops 17 short of the right edge, and that gap is left for the vertical
            // bar.
            Assert.Equal(-17.0f, viewport.offsetMax.x);
            Assert.Equal(183.0f, viewport.rect.width);
            Assert.Same(viewport.Find<RectTransform>("Content"), scrollRect.content);
            Assert.Equal(183.0f, scrollRect.content.rect.width);
            // The content is as wide as the viewport, 183, and taller at 300, so it has room to
            // scroll.
            Assert.Equal(300.0f, scrollRect.content.rect.height);

            Assert.Same(horizontal.GetComponent<Scrollbar>(), scrollRect.horizontalScrollbar);
            Assert.Equal(183.0f, horizontal.rect.width);
            Assert.Equal(20.0f, horizontal.rect.height);
            Assert.Same(vertical.GetComponent<Scrollbar>(), scrollRect.verticalScrollbar);
            // Setting BottomToTop with the rect layouts swaps x and y in the bar and everything
            // below it.
            Assert.Equal(Scrollbar.Direction.BottomToTop, scrollRect.verticalScrollbar.direction);
            // Turned upright: 20 wide, with its handle along its height.
            Assert.Equal(20.0f, vertical.rect.width);
            // The handle's fifth of the length now lies along y, at 0.2.
            Assert.Equal(new Vector2(1.0f, 0.2f), scrollRect.verticalScrollbar.handleRect.anchorMax);
            Assert.Equal(ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport, scrollRect.verticalScrollbarVisibility);
            // A negative spacing of -3 is what the scroll view is built with.
            Assert.Equal(-3.0f, scrollRect.horizontalScrollbarSpacing);
        }
    }
}
