// Stand-in for Unity's UI package (UnityEngine.UI): the parts the scripts set.
namespace UnityEngine.UI
{
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text;
    }

    /// <summary>
    /// A tinted image.
    /// </summary>
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A button; the host calls the method its click is wired to.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
