// Stand-in for UnityEngine.UI (the engine's UI system), not the UI system itself: Graphic, Image and Text, which keep what the game sets; nothing is drawn.

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        /// <summary>Clamped to 0..1 as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }
}
