// Stand-in for the Unity engine's UnityEngine.EventSystems: the pointer handler interfaces, PointerEventData
// and UIBehaviour (base of the UI components). Engine.PointerDown/Drag/Up/Click deliver the events.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
	}

	/// <summary>Base of the UI components.</summary>
	public abstract class UIBehaviour : MonoBehaviour { }
}
