// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";

        // A component shares the name of its GameObject, as in Unity.
        public string name
        {
            get { return NameHolder().objectName; }
            set { NameHolder().objectName = value; }
        }

        // Copies a GameObject with its components (each one a memberwise clone); for a component,
        // copies its GameObject and returns the copy's matching component. The parent is not kept.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject originalObject = original as GameObject;
            if (originalObject != null)
            {
                return (T)(Object)CopyGameObject(originalObject);
            }
            Component originalComponent = original as Component;
            if (originalComponent != null && originalComponent.gameObject != null)
            {
                int index = originalComponent.gameObject.components.IndexOf(originalComponent);
                GameObject copy = CopyGameObject(originalComponent.gameObject);
                return (T)(Object)copy.components[index];
            }
            return (T)original.MemberwiseClone();
        }

        // A GameObject leaves the live list (GameObject.Find no longer sees it); a component leaves its GameObject.
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                GameObject.live.Remove(gameObject);
                return;
            }
            Component component = obj as Component;
            if (component != null && component.gameObject != null)
            {
                component.gameObject.components.Remove(component);
            }
        }

        private static GameObject CopyGameObject(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (component == original.transform)
                {
                    copy.transform = (Transform)clone;
                }
            }
            return copy;
        }

        private Object NameHolder()
        {
            Component component = this as Component;
            if (component != null && component.gameObject != null)
            {
                return component.gameObject;
            }
            return this;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // No hierarchy or rotation: positions are local and world at once.
    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 position = localPosition;
            localPosition = new Vector3(position.x + x, position.y + y, position.z + z);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 origin = localPosition;
            return new Vector3(position.x - origin.x, position.y - origin.y, position.z - origin.z);
        }
    }
}
