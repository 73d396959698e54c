/*
 * Builds Unity objects, textures and sprites at runtime. CreateObject makes an empty GameObject,
 * names it after the component type, optionally parents it, and adds the requested component. The
 * sprite methods pick a square power-of-two texture large enough for the rect and fill it through
 * CreateTexture, with either one color or a vertical gradient. They then cut the sprite out of
 * that texture.
 */
using UnityEngine;

namespace ValvaTix
{
    /// <summary>
    /// 공통 헬퍼
    /// </summary>
    public class CommonHelper
    {
        public static T CreateObject<T>()
            where T : Component
        {
            // Passing null skips parenting, so the object is created at the scene root.
            return CreateObject<T>(null);
        }

        public static T CreateObject<T>(Transform _parent)
            where T : Component
        {
            GameObject gObj = new GameObject();
            // The hash code keeps same-typed objects apart in the hierarchy, e.g. "RectTransform
            // (n)" where n is the new GameObject's hash code.
            gObj.name = typeof(T).Name + " (" + gObj.GetHashCode() + ")";

            if (_parent != null)
            {
                // With worldPositionStays false the default local position, rotation and scale are
                // kept, so the object sits at the parent's origin.
                gObj.transform.SetParent(_parent, false);
            }

            // Adding a RectTransform replaces the GameObject's plain Transform, which is how the
            // UI factories get their rect objects.
            T com = gObj.AddComponent<T>();
            return com;
        }

        public static Texture2D CreateTexture(int _width, int _height, Color _color)
        {
            Texture2D texture = new Texture2D(_width, _height);
            texture.filterMode = FilterMode.Point;
            texture.wrapMode = TextureWrapMode.Clamp;

            // The fetched pixels are only used as a correctly sized buffer; every entry is
            // overwritten below.
            Color32[] colors = texture.GetPixels32();
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = _color;
            }

            texture.SetPixels32(colors);
            // Apply uploads the pixel changes to the GPU; without it the sprite would show the
            // texture's initial contents.
            texture.Apply();

            return texture;
        }

        public static Sprite CreateSprite(Rect _rect, Vector2 _pivot, Color _color)
        {
            int max = Mathf.FloorToInt(Mathf.Max(_rect.width, _rect.height));
            // The rect must fit inside the texture for Sprite.Create, so a 100x60 rect gives max
            // 100 and a 128x128 texture.
            int size = Mathf.NextPowerOfTwo(max);

            Texture2D texture = CreateTexture(size, size, _color);

            Sprite sprite = Sprite.Create(texture, _rect, _pivot);
            return sprite;
        }

        public static Sprite CreateSprite(Rect _rect, Vector2 _pivot, Color32 _colorA, Color32 _colorB)
        {
            int max = Mathf.FloorToInt(Mathf.Max(_rect.width, _rect.height));
            int size = Mathf.NextPowerOfTwo(max);

            Texture2D texture = CreateTexture(size, size, Color.white);

            int count = texture.width * texture.height;
            for (int i = 0; i < count; i++)
            {
                // Because the texture is square, i / width and i % width together visit every
                // pixel once. The lerp runs from colorA at y = 0 to nearly colorB at the top row;
                // in a 128 texture, y = 64 gives 0.5.
                int x = i / texture.width;
                int y = i % texture.width;

                float lerp = (float)y / texture.height;
                Color color = Color.Lerp(_colorA, _colorB, lerp);
                texture.SetPixel(x, y, color);
            }
            texture.Apply();

            Sprite sprite = Sprite.Create(texture, _rect, _pivot);
            return sprite;
        }
    }
}
