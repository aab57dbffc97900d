// Stand-in for the Unity engine's UI and event-system types.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Slider : Component
    {
        /// <summary>
        /// The value is stored unclamped; Unity's Slider clamps it to its min and max.
        /// </summary>
        public float value { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
