// Not Unity's API: the stand-in's own part of the engine, which Unity does itself. It runs Awake
// on each MonoBehaviour as it is added and takes destroyed objects out.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static void Start(MonoBehaviour _behaviour)
        {
            Call(_behaviour, "Awake");
        }

        internal static void Destroy(GameObject _gameObject)
        {
            _gameObject.transform.SetParent(null, true);
        }

        /// <summary>
        /// Calls the most derived method of that name, of any access, as Unity does.
        /// </summary>
        private static void Call(MonoBehaviour _behaviour, string _method)
        {
            for (Type type = _behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(_behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
