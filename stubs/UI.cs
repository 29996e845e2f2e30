// Stand-in for the Unity engine (not the real thing): UI graphics, buttons and pointer events, each holding one persistent call.
namespace UnityEngine.Events
{
	[System.Serializable]
	public class UnityEvent
	{
		public Object target;
		public string methodName;
		public object argument;

		public UnityEvent() { }
		public UnityEvent(Object target, string methodName, object argument = null)
		{
			this.target = target;
			this.methodName = methodName;
			this.argument = argument;
		}

		/// <summary>
		/// This sends one message to the single stored target, or nothing if it is unset, whereas
		/// Unity's UnityEvent calls every persistent and runtime listener.
		/// </summary>
		public void Invoke()
		{
			if (target) Engine.Send((MonoBehaviour)target, methodName, argument);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour
	{
		public Events.UnityEvent pointerEnter = new Events.UnityEvent();
		public Events.UnityEvent pointerExit = new Events.UnityEvent();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
