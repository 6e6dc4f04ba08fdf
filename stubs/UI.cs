// Stand-in for Unity's UI components (namespace UnityEngine.UI) that src/ calls.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1;

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        /// <summary>
        /// What the Inspector's OnClick list holds.
        /// </summary>
        public Action onClick;

        public Image image => GetComponent<Image>();
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public Scrollbar verticalScrollbar;
    }
}
