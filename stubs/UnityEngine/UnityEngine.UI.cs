// Stand-in for the Unity engine's UI and event system (namespaces UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement and UnityEngine.SocialPlatforms): only the
// members that the game's scripts call. The host sends pointer events by calling the handlers.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class InputField : Component
	{
		public string text { get; set; } = "";
	}

	public class CanvasGroup : Component
	{
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag (PointerEventData eventData);
	}

	public interface IDropHandler : IEventSystemHandler
	{
		void OnDrop (PointerEventData eventData);
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1> (T1 handler, BaseEventData eventData);

		/// <summary>
		/// Walks up from root to the first object with a handler of type T, runs the function on its
		/// handlers and gives that object, or null when none handles it.
		/// </summary>
		public static GameObject ExecuteHierarchy<T> (GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (Transform current = root.transform; !ReferenceEquals (current, null); current = current.parentTransform)
			{
				List<T> handlers = new List<T> ();
				foreach (Component component in current.gameObject.components)
					if (component is T handler) handlers.Add (handler);
				foreach (T handler in handlers) callbackFunction (handler, eventData);
				if (handlers.Count > 0) return current.gameObject;
			}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and call nothing in it.
	internal static class SceneManager
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace and call nothing in it.
	internal static class Social
	{
	}
}
