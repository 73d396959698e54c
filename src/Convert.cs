/*
 * Parses numbers written inside braces or parentheses into ints, vectors and colors. Each method
 * takes the text between the first pair of delimiters with a lookaround regex, except ToVector3s,
 * which takes every pair. It then splits that text on commas and parses each piece with the
 * invariant culture. The fixed-size parsers log an error and return a zero value when the count is
 * wrong, while a malformed number still throws from Parse.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ValvaTix
{
    public static class Convert
    {
        public static int[] ToInts(string _text)
        {
            // The lookbehind and lookahead keep the braces out of the match, so "a{1, 2,3}" yields
            // "1, 2,3" and then [1, 2, 3]. With no match the value is empty, splitting gives one
            // empty string, and int.Parse throws a FormatException.
            Regex regex = new Regex(@"(?<=\{)[^{}]*(?=\})", RegexOptions.IgnoreCase);
            Match m = regex.Match(_text);

            string[] texts = m.Value.Split(',');

            int[] numbers = new int[texts.Length];
            for(int i = 0; i < texts.Length; ++i)
            {
                // Parsing ignores the machine's locale, and the spaces around commas are accepted by
                // int.Parse.
                numbers[i] = int.Parse(texts[i], CultureInfo.InvariantCulture);
            }

            return numbers;
        }

        public static Vector2 ToVector2(string _text)
        {
            // Only the innermost parentheses can match, since [^()] excludes them, so "pos (1.5,
            // -2)" gives "1.5, -2".
            Regex regex = new Regex(@"(?<=\()[^()]*(?=\))", RegexOptions.IgnoreCase);
            Match m = regex.Match(_text);

            string[] texts = m.Value.Split(',');

            // The count is checked before parsing. A missing match splits into one empty element,
            // so it also lands here and returns zero.
            if(texts.Length != 2)
            {
                Debug.LogError("Covert ToVector3 Error: Array length must be 2!");
                return Vector2.zero;
            }

            // float.Parse ignores the machine's locale, so the decimal separator is always a dot.
            float x = float.Parse(texts[0], CultureInfo.InvariantCulture);
            float y = float.Parse(texts[1], CultureInfo.InvariantCulture);

            return new Vector2(x, y);
        }

        public static Vector3 ToVector3(string _text)
        {
            Regex regex = new Regex(@"(?<=\()[^()]*(?=\))", RegexOptions.IgnoreCase);
            Match m = regex.Match(_text);

            string[] texts = m.Value.Split(',');

            if(texts.Length != 3)
            {
                Debug.LogError("Covert ToVector3 Error: Array length must be 3!");
                return Vector3.zero;
            }

            float x = float.Parse(texts[0], CultureInfo.InvariantCulture);
            float y = float.Parse(texts[1], CultureInfo.InvariantCulture);
            float z = float.Parse(texts[2], CultureInfo.InvariantCulture);

            return new Vector3(x, y, z);
        }

        public static Vector3[] ToVector3s(string _text)
        {
            Regex regex = new Regex(@"(?<=\()[^()]*(?=\))", RegexOptions.IgnoreCase);
            // Every parenthesized group becomes one vector, so "(0,0,0) (1,2,3)" gives two. Text
            // without groups gives an empty array.
            MatchCollection matches = regex.Matches(_text);

            Vector3[] vectors = new Vector3[matches.Count];
            for(int i = 0; i < matches.Count; ++i)
            {
                // There is no count check here: fewer than three values throw
                // IndexOutOfRangeException, and values past the third are ignored.
                string[] texts = matches[i].Value.Split(',');

                float x = float.Parse(texts[0], CultureInfo.InvariantCulture);
                float y = float.Parse(texts[1], CultureInfo.InvariantCulture);
                float z = float.Parse(texts[2], CultureInfo.InvariantCulture);

                vectors[i] = new Vector3(x, y, z);
            }
            
            return vectors;
        }

        public static Vector4 ToVector4(string _text)
        {
            Regex regex = new Regex(@"(?<=\()[^()]*(?=\))", RegexOptions.IgnoreCase);
            Match m = regex.Match(_text);

            string[] texts = m.Value.Split(',');

            if(texts.Length != 4)
            {
                Debug.LogError("Covert ToVector4 Error: Array length must be 4!");
                return Vector4.zero;
            }

            float x = float.Parse(texts[0], CultureInfo.InvariantCulture);
            float y = float.Parse(texts[1], CultureInfo.InvariantCulture);
            float z = float.Parse(texts[2], CultureInfo.InvariantCulture);
            float w = float.Parse(texts[3], CultureInfo.InvariantCulture);

            return new Vector4(x, y, z, w);
        }

        public static Color ToColor(string _text)
        {
            // Components are taken as written, e.g. "(1, 0.5, 0, 1)". A wrong count yields
            // Vector4.zero, which becomes transparent black.
            Vector4 vector = ToVector4(_text);
            return new Color(vector.x, vector.y, vector.z, vector.w);
        }

        public static Color32 ToColor32(string _text)
        {
            Regex regex = new Regex(@"(?<=\()[^()]*(?=\))", RegexOptions.IgnoreCase);
            Match m = regex.Match(_text);

            string[] texts = m.Value.Split(',');

            if(texts.Length != 4)
            {
                Debug.LogError("Covert ToVector4 Error: Array length must be 4!");
                return default(Color32);
            }

            // byte.Parse accepts only 0 to 255, so "256" throws an OverflowException. A wrong
            // count returns default(Color32), which is transparent black.
            byte x = byte.Parse(texts[0], CultureInfo.InvariantCulture);
            byte y = byte.Parse(texts[1], CultureInfo.InvariantCulture);
            byte z = byte.Parse(texts[2], CultureInfo.InvariantCulture);
            byte w = byte.Parse(texts[3], CultureInfo.InvariantCulture);

            return new Color32(x, y, z, w);
        }
    }
}
