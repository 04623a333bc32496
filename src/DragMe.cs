/*
 * Lets a UI ingredient be dragged as a floating copy or double-tapped into place. Dragging clones
 * the object under a temporary top-level icon that follows the pointer and is destroyed when the
 * drag ends. The original never moves, so drop targets read it through pointerDrag. Every tap also
 * stores the object as Main's selectedObject, which DropMe uses when a target is tapped next.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine.UI;
 
[RequireComponent(typeof(Image))]
public class DragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler

{
	public bool dragOnSurfaces = true;

	
	private GameObject m_DraggingIcon;
	private RectTransform m_DraggingPlane;

	public int clicks;

	public Sprite icon;

	
	public void OnBeginDrag(PointerEventData eventData)
	{
		var canvas = FindInParents<Canvas>(gameObject);
		if (canvas == null)
			return;

		// We have clicked something that can be dragged.
		// What we want to do is create an icon for this.
		m_DraggingIcon = new GameObject("icon");
		
		m_DraggingIcon.transform.SetParent(canvas.transform, false);
		m_DraggingIcon.transform.SetAsLastSibling();

		// The clone carries this script and its Image. For items under a Drinks parent, the clone
		// swaps to icon at native size and the drink sound plays.
		var copy = Instantiate(gameObject, Vector3.zero, Quaternion.identity) as GameObject;
		copy.transform.SetParent(m_DraggingIcon.transform, false);
		if (eventData.pointerDrag.transform.parent.name == "Drinks")
		{
			copy.GetComponent<Image>().sprite = icon;
			copy.GetComponent<Image>().SetNativeSize();
			SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.drink);
		}
		
		var canvasGroup = m_DraggingIcon.AddComponent<CanvasGroup>();
		// Without this, the icon under the pointer would catch raycasts, and targets would never
		// get OnDrop or hover events.
		canvasGroup.blocksRaycasts = false;

		if (dragOnSurfaces)
			m_DraggingPlane = transform as RectTransform;
		else
			m_DraggingPlane = canvas.transform as RectTransform;

		SetDraggedPosition(eventData);
	}
	
	public void OnDrag(PointerEventData data)
	{
		if (m_DraggingIcon != null)
			SetDraggedPosition(data);
	}

	private void SetDraggedPosition(PointerEventData data)
	{
		// While dragOnSurfaces is set, the plane follows whatever rect the pointer is over. If the
		// screen point can't be projected onto it, the icon keeps its last position.
		if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;

		Vector3 globalMousePos;

		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
		{
			m_DraggingIcon.transform.position = globalMousePos;
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (m_DraggingIcon != null)
			Destroy(m_DraggingIcon);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;

		var comp = go.GetComponent<T>();

		if (comp != null)
			return comp;
		
		Transform t = go.transform.parent;

		while (t != null && comp == null)
		{
			comp = t.gameObject.GetComponent<T>();
			t = t.parent;
		}
		return comp;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Each press starts its own one-second reset, and tapping a different object clears the
		// count first. Only two presses on the same object within about a second reach the
		// Sausage/Cutlete/Onion branch.
		StartCoroutine(DoubleClickCounter());		
		if (Main._Instance.selectedObject != gameObject)
		{
			clicks = 0;
		}
		clicks++;
		
		
		Main._Instance.selectedObject = gameObject;
		
		if (clicks > 1)
		{
			clicks = 0;
			if (name == "Sausage")
			{
				GameObject.Find("Baguettes").GetComponent<Baguettes>().AddSausageToBaguette(gameObject);
			}
			else if (name == "Cutlete")
			{
				GameObject.Find("Burgers").GetComponent<Baguettes>().AddCutleteToBurger(gameObject);
			}
			else if (name == "Onion")
			{
				GameObject.Find("Burgers").GetComponent<Baguettes>().AddOnionToBurger(gameObject);
			}
		}
	}

	IEnumerator DoubleClickCounter()
	{
		yield return new WaitForSeconds(1f);
		clicks = 0;
	}
}
