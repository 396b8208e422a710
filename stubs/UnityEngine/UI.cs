// Stand-in for the Unity engine: the UI components (UnityEngine.UI, CanvasGroup, Canvas) and the
// event system types that the scripts name. They hold their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float alphaValue = 1;

        /// <summary>Kept within 0..1, as Unity's.</summary>
        public float alpha { get { return alphaValue; } set { alphaValue = Mathf.Clamp01(value); } }
    }

    public sealed class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public class PointerEventData
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        private float fillAmountValue = 1;

        /// <summary>Kept within 0..1, as Unity's.</summary>
        public float fillAmount { get { return fillAmountValue; } set { fillAmountValue = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        private string textValue = "";

        /// <summary>As Unity's: a new text marks the graphic for redraw, which the main thread alone may do.</summary>
        public string text
        {
            get { return textValue; }
            set
            {
                if (value != textValue)
                {
                    Engine.MainThreadOnly("set_text");
                }
                textValue = value;
            }
        }
    }
}
