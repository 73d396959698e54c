/*
 * Adds a Find<T> extension to Transform that finds a child by name and returns that child's T
 * component; a missing child logs a warning and returns null.
 */
using UnityEngine;

namespace ValvaTix
{
    public static class TransformExtensions
    {
        public static T     Find<T>(this Transform _transform, string _name)
            where T : Component
        {
            var     child = _transform.Find(_name);

            if (child == null)
            {
                string message = string.Format("{0} (Transform) is not exist!", _name);

                Debug.LogWarning(message);
                return default(T);
            }

            // A child that exists but has no T component also gives null, with no warning.
            return child.GetComponent<T>();
        }
    }
}
