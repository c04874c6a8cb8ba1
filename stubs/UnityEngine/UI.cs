// Stand-in for the Unity engine's UI (not the real engine): the UI components the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        float v;

        // Kept between minValue and maxValue.
        public float value
        {
            get { return v; }
            set { v = value < minValue ? minValue : value > maxValue ? maxValue : value; }
        }
    }
}
