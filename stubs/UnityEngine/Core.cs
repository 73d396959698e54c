// A plain stand-in for Unity's UnityEngine, which no registry serves: not Unity itself, only the
// members that ValvaTix, its example and its tests call, written from those callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void DestroyObject(Object _object)
        {
            Engine.Destroy((GameObject)_object);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject()
        {
            // Every object here is a UI element, so it carries a RectTransform from the start.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public T AddComponent<T>()
            where T : Component
        {
            if (transform is T)
            {
                return transform as T;
            }

            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);

            if (component is MonoBehaviour behaviour)
            {
                Engine.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
            where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return component as T;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
            where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }
}
