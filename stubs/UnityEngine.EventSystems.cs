// Stand-in for the Unity engine (UnityEngine.EventSystems): the pointer event the scripts receive; the host raises it on the objects it touches.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public class PointerEventData
	{
		/// <summary>Where the pointer is, in screen pixels.</summary>
		public Vector2 position;
	}
}
