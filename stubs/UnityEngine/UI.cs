// Stand-in for Unity's UI (UnityEngine.UI), written for this project: no Unity runs here.
// The widgets hold what the scripts set; the player's `show` prints it.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool raycastTarget = true;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
