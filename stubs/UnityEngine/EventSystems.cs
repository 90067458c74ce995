// Stand-in for the Unity engine (UnityEngine.EventSystems), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // There is always one.
        public static EventSystem current { get; } = new EventSystem();

        // No UI under the pointer here.
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
