/*
 * Builds default uGUI controls in code: a scroll view with viewport, content and two scrollbars, a
 * standalone scrollbar, a text button with a transparent hit area, and a particle system object.
 * Each factory creates its objects through CommonHelper.CreateObject and places them with the
 * RectTransformExtensions helpers. It then adds the UI components and wires the references between
 * them. The returned root has no parent, so the caller places it, e.g. under a Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using ValvaTix;
using Button = UnityEngine.UI.Button;

namespace ValvaTix.UI
{
    public static class Utilities
    {
        public static RectTransform CreateScrollView()
        {
            RectTransform rootRect = CommonHelper.CreateObject<RectTransform>();
            // This overwrites the type-based name from CreateObject but keeps the hash code
            // suffix.
            rootRect.name = string.Format("ScrollView ({0})", rootRect.GetHashCode());
            rootRect.SetAnchor(Anchor.MiddleCenter);
            rootRect.SetPivot(Pivot.Center);
            rootRect.SetWidth(200.0f);
            rootRect.SetHeight(200.0f);

            ScrollRect scrollRect = rootRect.gameObject.AddComponent<ScrollRect>();

            Image rootImage = rootRect.gameObject.AddComponent<Image>();
            rootImage.sprite = null;
            // An alpha of 0x40 makes the light grey background about a quarter opaque.
            rootImage.color = new Color32(0xDF, 0xDF, 0xDF, 0x40);

            RectTransform viewportRect = CommonHelper.CreateObject<RectTransform>();
            viewportRect.name = "Viewport";
            // Parenting with worldPositionStays false keeps the default local values, so the
            // stretch and margins below are measured against the scroll view.
            viewportRect.transform.SetParent(scrollRect.transform, false);
            viewportRect.SetAnchor(Anchor.Stretch);
            viewportRect.SetPivot(Pivot.TopLeft);
            // The 17-unit right inset leaves room for the vertical scrollbar, matching the
            // horizontal bar's 17-unit right margin below.
            viewportRect.SetMargin(0.0f, 0.0f, 17.0f, 0.0f);

            Image viewportImage = viewportRect.gameObject.AddComponent<Image>();
            viewportImage.sprite = null;
            viewportImage.color = Color.white;

            // The Mask clips the content to the viewport's Image, which is why the viewport gets a
            // graphic at all.
            viewportRect.gameObject.AddComponent<Mask>();

            scrollRect.viewport = viewportRect;

            RectTransform contentRect = CommonHelper.CreateObject<RectTransform>();
            contentRect.name = "Content";
            contentRect.transform.SetParent(viewportRect.transform, false);
            // The content spans the viewport's width from the top. Its height of 300 against a
            // 200-unit-tall viewport leaves 100 units of vertical scrolling.
            contentRect.SetAnchor(Anchor.TopStretch);
            contentRect.SetPivot(Pivot.TopLeft);
            contentRect.SetHorizontalMargin(0.0f, 0.0f);
            contentRect.SetHeight(300.0f);

            scrollRect.content = contentRect;

            // The scrollbar is built by CreateScrollbar and then renamed, reparented and
            // re-anchored here.
            RectTransform horizontalScrollbarRect = CreateScrollbar();

            Scrollbar horizontalScrollbar = horizontalScrollbarRect.GetComponent<Scrollbar>();

            horizontalScrollbar.name = "Scrollbar Horizontal";
            horizontalScrollbar.transform.SetParent(rootRect.transform, false);
            // LeftToRight keeps the axis CreateScrollbar built, so nothing is flipped for the
            // horizontal bar.
            horizontalScrollbar.SetDirection(Scrollbar.Direction.LeftToRight, true);
            horizontalScrollbarRect.SetAnchor(Anchor.BottomStretch);
            horizontalScrollbarRect.SetPivot(Pivot.BottomLeft);
            horizontalScrollbarRect.SetHorizontalMargin(0.0f, 17.0f);
            horizontalScrollbarRect.SetHeight(20.0f);

            scrollRect.horizontalScrollbar = horizontalScrollbar;
            scrollRect.horizontalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
            // A negative spacing lets the viewport and the scrollbar overlap by 3 units instead of
            // leaving a gap.
            scrollRect.horizontalScrollbarSpacing = -3.0f;

            RectTransform verticalScrollbarRect = CreateScrollbar();

            Scrollbar verticalScrollbar = verticalScrollbarRect.GetComponent<Scrollbar>();

            verticalScrollbar.name = "Scrollbar Vertical";
            verticalScrollbar.transform.SetParent(rootRect.transform, false);
            // With includeRectLayouts true, changing to the vertical axis also flips the
            // RectTransform's layout axes, so the 160x20 bar comes out 20 wide.
            verticalScrollbar.SetDirection(Scrollbar.Direction.BottomToTop, true);
            verticalScrollbarRect.SetAnchor(Anchor.StretchRight);
            verticalScrollbarRect.SetPivot(Pivot.TopRight);

            scrollRect.verticalScrollbar = verticalScrollbar;
            scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
            scrollRect.verticalScrollbarSpacing = -3.0f;

            return rootRect;
        }

        public static RectTransform CreateScrollbar()
        {
            RectTransform rootRect = CommonHelper.CreateObject<RectTransform>();
            // The defaults describe a horizontal bar 160 by 20, which callers may flip through
            // SetDirection.
            rootRect.name = string.Format("Scrollbar ({0})", rootRect.GetHashCode());
            rootRect.SetAnchor(Anchor.MiddleCenter);
            rootRect.SetPivot(Pivot.Center);
            rootRect.SetWidth(160.0f);
            rootRect.SetHeight(20.0f);

            Scrollbar scrollbar = rootRect.gameObject.AddComponent<Scrollbar>();

            Image scrollbarImage = rootRect.gameObject.AddComponent<Image>();
            scrollbarImage.sprite = null;
            scrollbarImage.color = new Color32(0xC0, 0xC0, 0xC0, 0xFF);
            scrollbarImage.raycastTarget = true;
            scrollbarImage.type = Image.Type.Sliced;
            scrollbarImage.fillCenter = true;

            RectTransform slidingAreaRect = CommonHelper.CreateObject<RectTransform>();
            slidingAreaRect.name = "Sliding Area";
            slidingAreaRect.transform.SetParent(scrollbar.transform, false);
            slidingAreaRect.SetAnchor(Anchor.Stretch);
            slidingAreaRect.SetPivot(Pivot.Center);
            // The sliding area is inset by 10 on every side. This shortens the range the handle
            // travels along inside the bar.
            slidingAreaRect.SetMargin(10.0f, 10.0f, 10.0f, 10.0f);

            RectTransform handleRect = CommonHelper.CreateObject<RectTransform>();
            handleRect.name = "Handle";
            handleRect.transform.SetParent(slidingAreaRect.transform, false);
            handleRect.anchorMin = new Vector2(0.0f, 0.0f);
            // These anchors are only starting values: once handleRect is set, the Scrollbar
            // rewrites them from its value and size.
            handleRect.anchorMax = new Vector2(0.2f, 1.0f);
            handleRect.SetPivot(Pivot.Center);
            // The -10 margins push the handle 10 units past each side of the sliding area,
            // cancelling its inset so the handle covers the bar's full thickness.
            handleRect.SetMargin(-10.0f, -10.0f, -10.0f, -10.0f);

            Image handleImage = handleRect.gameObject.AddComponent<Image>();
            handleImage.sprite = null;
            handleImage.color = new Color32(0xDF, 0xDF, 0xDF, 0xFF);
            handleImage.raycastTarget = true;
            handleImage.type = Image.Type.Sliced;
            handleImage.fillCenter = true;

            // GetComponent returns the Image added just above, so the handle receives the
            // scrollbar's color transitions.
            scrollbar.targetGraphic = handleRect.GetComponent<Image>();
            scrollbar.handleRect = handleRect;

            return rootRect;
        }

        public static RectTransform CreateButton()
        {
            RectTransform rootRect = CommonHelper.CreateObject<RectTransform>();
            rootRect.name = string.Format("Button ({0})", rootRect.GetHashCode());
            rootRect.SetAnchor(Anchor.MiddleCenter);
            rootRect.SetPivot(Pivot.Center);
            rootRect.SetWidth(160.0f);
            rootRect.SetHeight(30.0f);

            Button button = rootRect.gameObject.AddComponent<Button>();

            Image image = rootRect.gameObject.AddComponent<Image>();
            image.sprite = null;
            image.color = new Color32(0xDF, 0xDF, 0xDF, 0xFF);

            button.targetGraphic = image;

            // Here the parent is passed straight to CreateObject, which parents with
            // worldPositionStays false as SetParent does elsewhere.
            RectTransform textRect = CommonHelper.CreateObject<RectTransform>(rootRect);
            textRect.name = "Text";
            textRect.SetAnchor(Anchor.Stretch);
            textRect.SetPivot(Pivot.Center);
            textRect.SetMargin(0.0f, 0.0f, 0.0f, 0.0f);

            Text text = textRect.gameObject.AddComponent<Text>();
            text.text = "Button";
            // This uses the built-in Arial font resource, so the label works without any imported
            // font asset.
            text.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
            text.alignment = TextAnchor.MiddleCenter;
            text.color = new Color32(0x32, 0x32, 0x32, 0xFF);

            // The hit area is created after the text, so it is the last sibling and is drawn and
            // hit-tested on top.
            RectTransform hitRect = CommonHelper.CreateObject<RectTransform>(rootRect);
            hitRect.name = "Hit Area";
            hitRect.SetAnchor(Anchor.Stretch);
            hitRect.SetPivot(Pivot.Center);
            hitRect.SetMargin(0.0f, 0.0f, 0.0f, 0.0f);

            Image hitImage = hitRect.gameObject.AddComponent<Image>();
            hitImage.sprite = null;
            // The Image is fully transparent but still catches raycasts, and those events travel
            // up the hierarchy to the Button on the root.
            hitImage.color = new Color32(0xFF, 0xFF, 0xFF, 0x00);

            return rootRect;
        }

        public static RectTransform CreateParticleSystem()
        {
            // Only the anchor and pivot are set, so the size stays at the new RectTransform's
            // default.
            RectTransform rootRect = CommonHelper.CreateObject<RectTransform>();
            rootRect.name = string.Format("ParticleSystem ({0})", rootRect.GetHashCode());
            rootRect.SetAnchor(Anchor.MiddleCenter);
            rootRect.SetPivot(Pivot.Center);

            rootRect.gameObject.AddComponent<ParticleSystem>();

            return rootRect;
        }
    }
}
