// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): plain data
// that the scripts set and the host reads back; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component { }

	public class StandaloneInputModule : Component { }
}
