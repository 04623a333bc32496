// Stand-in for the Unity engine's UI and event system, not Unity itself: images and labels hold a named
// sprite or a text, a Button holds the action that the host wires, and the host's touches reach the handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		public void SetNativeSize()
		{
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}

	/// <summary>Takes the tap itself, so that it stops at the button; the host then calls onClick.</summary>
	public class Button : Behaviour, EventSystems.IPointerDownHandler
	{
		public Action onClick;

		public void OnPointerDown(EventSystems.PointerEventData eventData)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public GameObject pointerDrag;
		public GameObject pointerEnter;
		public Vector2 position;
		public Vector2 delta;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IDropHandler
	{
		void OnDrop(PointerEventData eventData);
	}

	public static class ExecuteEvents
	{
		/// <summary>Sends the event to every active and enabled handler of target, in the order in which they were
		/// added, or else of its nearest parent that has one; returns the object that took it.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject target, PointerEventData eventData, Action<T, PointerEventData> handle) where T : class
		{
			for (Transform t = target.transform; (object)t != null; t = t.parent)
			{
				List<T> handlers = t.gameObject.components.Where(c => !(c is Behaviour) || ((Behaviour)c).enabled).OfType<T>().ToList();
				if (!t.gameObject.activeInHierarchy || handlers.Count == 0) continue;
				foreach (T h in handlers) handle(h, eventData);
				return t.gameObject;
			}
			return null;
		}
	}
}
