// A plain stand-in for Unity's vector, colour and math types, which no registry serves: not Unity
// itself, only the members that ValvaTix, its example and its tests call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0.0f, 0.0f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        /// <summary>
        /// The unit vector of the same direction; a zero vector stays zero.
        /// </summary>
        public Vector2 normalized
        {
            // Only an exact zero gives zero here, unlike Unity, which also returns zero for
            // magnitudes at or below 1e-5.
            get { return magnitude > 0.0f ? this * (1.0f / magnitude) : zero; }
        }

        public static Vector2 operator *(Vector2 _vector, float _scale)
        {
            return new Vector2(_vector.x * _scale, _vector.y * _scale);
        }

        public static implicit operator Vector3(Vector2 _vector)
        {
            return new Vector3(_vector.x, _vector.y, 0.0f);
        }

        public static implicit operator Vector2(Vector3 _vector)
        {
            return new Vector2(_vector.x, _vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0.0f, 0.0f, 0.0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1.0f, 1.0f, 1.0f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>
        /// The unit vector of the same direction; a zero vector stays zero.
        /// </summary>
        public Vector3 normalized
        {
            // Only an exact zero gives zero here, unlike Unity, which also returns zero for
            // magnitudes at or below 1e-5.
            get { return magnitude > 0.0f ? this * (1.0f / magnitude) : zero; }
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        }

        public static Vector3 operator -(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        }

        public static Vector3 operator *(Vector3 _vector, float _scale)
        {
            return new Vector3(_vector.x * _scale, _vector.y * _scale, _vector.z * _scale);
        }

        public static Vector3 operator *(float _scale, Vector3 _vector)
        {
            return _vector * _scale;
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Vector4 zero
        {
            get { return new Vector4(0.0f, 0.0f, 0.0f, 0.0f); }
        }
    }

    /// <summary>
    /// A colour of 0..1 floats.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static Color white
        {
            get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); }
        }

        public static Color Lerp(Color _a, Color _b, float _t)
        {
            return new Color(Mathf.Lerp(_a.r, _b.r, _t), Mathf.Lerp(_a.g, _b.g, _t), Mathf.Lerp(_a.b, _b.b, _t), Mathf.Lerp(_a.a, _b.a, _t));
        }

        public static implicit operator Color32(Color _color)
        {
            return new Color32(ToByte(_color.r), ToByte(_color.g), ToByte(_color.b), ToByte(_color.a));
        }

        public static implicit operator Color(Color32 _color)
        {
            return new Color(_color.r / 255.0f, _color.g / 255.0f, _color.b / 255.0f, _color.a / 255.0f);
        }

        private static byte ToByte(float _value)
        {
            return (byte)Math.Round(Mathf.Lerp(0.0f, 255.0f, _value));
        }
    }

    /// <summary>
    /// A colour of 0..255 bytes.
    /// </summary>
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte _r, byte _g, byte _b, byte _a)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float _x, float _y, float _width, float _height)
        {
            x = _x;
            y = _y;
            width = _width;
            height = _height;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float _value)
        {
            return (int)Math.Floor(_value);
        }

        public static float Max(float _a, float _b)
        {
            return _a > _b ? _a : _b;
        }

        public static float Min(float _a, float _b)
        {
            return _a < _b ? _a : _b;
        }

        /// <summary>
        /// The smallest power of two at or above the value.
        /// </summary>
        public static int NextPowerOfTwo(int _value)
        {
            int power = 1;
            while (power < _value)
            {
                power *= 2;
            }
            return power;
        }

        /// <summary>
        /// Blends from a to b, with t clamped to 0..1.
        /// </summary>
        public static float Lerp(float _a, float _b, float _t)
        {
            return _a + (_b - _a) * Min(1.0f, Max(0.0f, _t));
        }
    }
}
