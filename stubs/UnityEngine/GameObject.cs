// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every GameObject created and not destroyed, oldest first.
        internal static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            live.Add(this);
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Like Unity, only active objects are found; the newest one wins when names repeat.
        public static GameObject Find(string name)
        {
            for (int i = live.Count - 1; i >= 0; i--)
            {
                if (live[i].activeSelf && live[i].name == name)
                {
                    return live[i];
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, no Awake or OnEnable is called on the new component.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }
}
