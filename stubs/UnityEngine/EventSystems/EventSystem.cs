// Stand-in for Unity (UnityEngine.EventSystems): event system base types; not the real engine.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable() => current = this;
		void OnDisable() { if (current == this) current = null; }

		// No UI ray casting happens in the stand-in: no pointer is ever over a UI object.
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}
