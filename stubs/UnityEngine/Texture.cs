// A plain stand-in for Unity's textures, sprites and fonts, which no registry serves: not Unity
// itself. There is no GPU here: pixels live in memory only.
using System;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point,
        Bilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public class Texture2D : Object
    {
        // Rows from the bottom up, as Unity stores them.
        private readonly Color32[] pixels;

        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        public int width { get; private set; }

        public int height { get; private set; }

        public Texture2D(int _width, int _height)
        {
            width = _width;
            height = _height;
            pixels = new Color32[_width * _height];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] _colors)
        {
            _colors.CopyTo(pixels, 0);
        }

        public void SetPixel(int _x, int _y, Color _color)
        {
            pixels[_y * width + _x] = _color;
        }

        public void Apply()
        {
            // Nothing to upload without a GPU.
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D _texture, Rect _rect, Vector2 _pivot)
        {
            return new Sprite { texture = _texture, rect = _rect };
        }
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        private static readonly Font arial = new Font { name = "Arial" };

        /// <summary>
        /// Only the built-in font Arial.ttf is here; any other resource is null.
        /// </summary>
        public static Object GetBuiltinResource(Type _type, string _path)
        {
            return _type == typeof(Font) && _path == "Arial.ttf" ? arial : null;
        }
    }
}
