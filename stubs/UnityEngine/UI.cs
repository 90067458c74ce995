// Stand-in for the Unity engine (UnityEngine.UI), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
