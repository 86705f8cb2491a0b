// Stand-in for the Unity engine's uGUI (not uGUI itself): what the race HUD sets.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }
}
