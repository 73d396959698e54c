/*
 * These xUnit tests check CommonHelper and Convert. CommonHelper builds objects under a parent,
 * and plain or gradient sprites on square textures. Convert turns text into ints, vectors and
 * colours, and must read it the same way whatever the current culture is. A wrong number of
 * components is written to the log, captured through Log.Of, and the result is zero.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ValvaTix.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CreateObjectAddsTheComponentUnderAParentKeepingItsLocalPose()
        {
            RectTransform parent = CommonHelper.CreateObject<RectTransform>();
            parent.anchoredPosition3D = new Vector3(10.0f, 20.0f, 0.0f);

            // Creating under a parent must leave the parent itself at the root and give the child
            // a local position of zero.
            Image image = CommonHelper.CreateObject<Image>(parent);

            Assert.Null(parent.parent);
            Assert.StartsWith("Image (", image.name);
            Assert.Same(image, image.GetComponent<Image>());
            Assert.Same(parent, image.transform.parent);
            Assert.Equal(Vector3.zero, image.rectTransform.anchoredPosition3D);
            // World position is the parent's (10, 20) plus the child's zero local offset.
            Assert.Equal(new Vector3(10.0f, 20.0f, 0.0f), image.transform.position);
        }

        [Fact]
        public void CreateTextureFillsEveryPixelWithPointFilterAndClamp()
        {
            Texture2D texture = CommonHelper.CreateTexture(4, 2, new Color(1.0f, 0.0f, 0.0f, 1.0f));

            Assert.Equal(FilterMode.Point, texture.filterMode);
            Assert.Equal(TextureWrapMode.Clamp, texture.wrapMode);
            // 4 by 2 gives 8 pixels.
            Assert.Equal(8, texture.GetPixels32().Length);
            // Color(1, 0, 0, 1) becomes Color32 (255, 0, 0, 255) through the rounding of each 0..1
            // channel onto 0..255.
            Assert.All(texture.GetPixels32(), pixel => Assert.Equal(new Color32(255, 0, 0, 255), pixel));
        }

        [Fact]
        public void CreateSpriteLiesOnAPowerOfTwoSquareTexture()
        {
            Rect rect = new Rect(0.0f, 0.0f, 100.0f, 60.0f);

            Sprite sprite = CommonHelper.CreateSprite(rect, new Vector2(0.5f, 0.5f), new Color(0.0f, 0.0f, 1.0f, 1.0f));

            Assert.Equal(rect, sprite.rect);
            // The larger side is 100, and the next power of two at or above it is 128 for both
            // sides of the square.
            Assert.Equal(128, sprite.texture.width);
            Assert.Equal(128, sprite.texture.height);
            // Rows run from the bottom up, so the last index is the top right pixel. It lies
            // outside the 100 by 60 rect, which shows that the whole texture is filled.
            Assert.Equal(new Color32(0, 0, 255, 255), sprite.texture.GetPixels32()[128 * 128 - 1]);
        }

        [Fact]
        public void CreateGradientSpriteRunsFromTheFirstColourAtTheBottomUpwards()
        {
            Sprite sprite = CommonHelper.CreateSprite(new Rect(0.0f, 0.0f, 100.0f, 60.0f), new Vector2(0.5f, 0.5f), new Color32(0, 0, 0, 255), new Color32(255, 255, 255, 255));
            Color32[] pixels = sprite.texture.GetPixels32();

            // The top row is 127/128 of the way: 255 * 127 / 128 = 253.
            Assert.Equal(new Color32(0, 0, 0, 255), pixels[5]);
            // Index 127 * 128 starts the top row and 127 * 128 + 127 ends it, so every pixel of a
            // row has the same shade.
            Assert.Equal(new Color32(253, 253, 253, 255), pixels[127 * 128]);
            Assert.Equal(new Color32(253, 253, 253, 255), pixels[127 * 128 + 127]);
        }

        [Fact]
        public void ToIntsReadsTheBracedGroupAndThrowsWithoutBraces()
        {
            Assert.Equal(new[] { 1, 2, 3 }, Convert.ToInts("{1, 2, 3}"));
            // Without the braces the text is rejected with a FormatException rather than read.
            Assert.Throws<System.FormatException>(() => Convert.ToInts("1, 2, 3"));
        }

        [Fact]
        public void ToVectorsReadTheParenthesisedGroups()
        {
            Assert.Equal(new Vector2(1.0f, -2.0f), Convert.ToVector2("(1, -2)"));
            Assert.Equal(new Vector3(1.0f, 2.0f, 3.0f), Convert.ToVector3("(1, 2, 3)"));
            // Text ahead of the parenthesis is passed over.
            Assert.Equal(new Vector4(1.0f, 2.0f, 3.0f, 4.0f), Convert.ToVector4("pos (1, 2, 3, 4)"));
            // Each parenthesised group gives one vector, in order.
            Assert.Equal(new[] { new Vector3(1.0f, 2.0f, 3.0f), new Vector3(4.0f, 5.0f, 6.0f) }, Convert.ToVector3s("(1, 2, 3), (4, 5, 6)"));

            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE writes decimals with a comma, so "1.5" must be read with a fixed culture
                // rather than the current one to come out as 1.5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(new Vector2(1.5f, -2.0f), Convert.ToVector2("(1.5, -2)"));
                CultureInfo.CurrentCulture = new CultureInfo("ur-IN");
                Assert.Equal(new[] { -1, 2 }, Convert.ToInts("{-1, 2}"));
            }
            finally
            {
                // The culture is put back in finally so that a failed assert does not leave it
                // changed for later tests on this thread.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AWrongCountIsLoggedAndGivesZero()
        {
            Vector2 vector2 = Vector2.zero;
            // Starting from one, rather than zero, lets the check below prove that zero was
            // written.
            Vector3 vector3 = Vector3.one;
            Vector4 vector4 = Vector4.zero;
            Color32 color32 = new Color32(1, 1, 1, 1);

            // Three numbers where two are wanted: the message is logged and the vector is set to
            // zero.
            Assert.Contains("length must be 2", Log.Of(() => vector2 = Convert.ToVector2("(1, 2, 3)")));
            Assert.Contains("length must be 3", Log.Of(() => vector3 = Convert.ToVector3("(1, 2)")));
            Assert.Contains("length must be 4", Log.Of(() => vector4 = Convert.ToVector4("(1, 2, 3)")));
            Assert.Contains("length must be 4", Log.Of(() => color32 = Convert.ToColor32("(255, 0, 0)")));
            Assert.Equal(Vector2.zero, vector2);
            Assert.Equal(Vector3.zero, vector3);
            Assert.Equal(Vector4.zero, vector4);
            // Starting from (1, 1, 1, 1) shows that the failed read writes an all-zero colour.
            Assert.Equal(new Color32(0, 0, 0, 0), color32);
        }

        [Fact]
        public void ToColorReadsFloatsAndToColor32ReadsBytes()
        {
            Assert.Equal(new Color(1.0f, 0.0f, 0.0f, 1.0f), Convert.ToColor("(1, 0, 0, 1)"));
            // Bytes are taken as given, so 128 stays 128 with no scaling.
            Assert.Equal(new Color32(255, 128, 0, 255), Convert.ToColor32("(255, 128, 0, 255)"));
        }
    }
}
