// Plain stand-in for the Unity engine: UI Text, Image and Slider (only what the game calls).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
