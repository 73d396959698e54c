// Not Unity's API: the stand-in's own part of the engine, which Unity does itself. It runs Awake
// on each MonoBehaviour as it is added, keeps the live ones, and drives their fixed steps.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// One fixed step of the engine: time moves on by fixedDeltaTime, and FixedUpdate runs on
        /// every live MonoBehaviour that has one.
        /// </summary>
        public static void FixedStep()
        {
            Time.time += Time.fixedDeltaTime;
            Time.deltaTime = Time.fixedDeltaTime;

            // Objects added during the step wait for the next one; destroyed ones are skipped.
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviours.Contains(behaviour))
                {
                    Call(behaviour, "FixedUpdate");
                }
            }

            Time.deltaTime = 0.0f;
        }

        internal static void Add(MonoBehaviour _behaviour)
        {
            behaviours.Add(_behaviour);
            Call(_behaviour, "Awake");
        }

        /// <summary>
        /// Takes the object, with the objects below it, off its parent and out of the fixed steps.
        /// </summary>
        internal static void Destroy(GameObject _gameObject)
        {
            _gameObject.transform.SetParent(null, true);
            Remove(_gameObject.transform);
        }

        private static void Remove(Transform _transform)
        {
            foreach (Component component in _transform.gameObject.components)
            {
                behaviours.Remove(component as MonoBehaviour);
            }
            for (int i = 0; i < _transform.childCount; i++)
            {
                Remove(_transform.GetChild(i));
            }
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
