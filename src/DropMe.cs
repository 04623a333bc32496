/*
 * Makes a UI element a target for ingredients and meals, reached either by drag-and-drop or by
 * tapping it after tapping a source. Both paths end in StartEvent, which routes on the source's
 * name and this object's name. Ingredients go to parts of a baguette or burger, items on a
 * customer or its bubble go to that Character, and items on Trash go to Main.DropOut. Hovering
 * with a dragged image tints containerImage until exit or drop.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropMe : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{

	public Image containerImage;
	public Image receivingImage;
	private Color normalColor;
	public Color highlightColor = Color.yellow;


	public void OnEnable()
	{
		if (containerImage == null)
		{
			// When the images aren't set in the inspector, both fall back to the Head image under
			// the first child, and normalColor is captured so the tint can be undone.
			containerImage = transform.GetChild(0).Find("Head").GetComponent<Image>();
			receivingImage = transform.GetChild(0).Find("Head").GetComponent<Image>();
		}
		if (containerImage != null)
			normalColor = containerImage.color;
	}
	
	public void OnDrop(PointerEventData data)
	{
		containerImage.color = normalColor;

		if (receivingImage == null)
			return;

		StartEvent(data.pointerDrag);
	}

	void StartEvent(GameObject pointer)
	{
		// The branches are tested in order, so an ingredient dropped on a baguette or burger is
		// handled here and never reaches the Character, Bubble or Trash cases.
		if ((pointer.name == "Sauce" || pointer.name == "Ketchup") && (name.Contains("Baguette") || name.Contains("Burger")))
		{
			transform.Find("BaguetteSause").GetComponent<Sauces>().SetSauce(pointer.name);
		}
		else if (pointer.name == "Onion" && (name.Contains("Baguette") || name.Contains("Burger")))
		{
			transform.Find("Onion").GetComponent<Onion>().SetOnion(pointer);
		}
		else if (pointer.name == "Sausage" && name.Contains("Baguette"))
		{
			transform.GetComponent<Baguette>().SetSausage(pointer.GetComponent <Sausage>());
		}
		else if (pointer.name == "Cutlete" && name.Contains("Burger"))
		{
			transform.GetComponent<Baguette>().SetSausage(pointer.GetComponent<Sausage>());
		}
		
		else if (name.Contains("Character"))
		{
			// adding meal by drag&drop
			GetComponent<Character>().AddMeal(pointer);
		}
		else if (name.Contains("Bubble"))
		{
			// dropping item to bubble
			transform.parent.parent.GetComponent<Character>().AddMeal(pointer);
		}
		else if (name.Contains("Trash"))
		{
			Main._Instance.DropOut(pointer);
		}
	}
	
	public void OnPointerEnter(PointerEventData data)
	{
		if (containerImage == null)
			return;

		Sprite dropSprite = GetDropSprite(data);

		if (dropSprite != null)
			containerImage.color = highlightColor;
	}
	
	public void OnPointerExit(PointerEventData data)
	{
		if (containerImage == null)
			return;

		containerImage.color = normalColor;
	}
	
	private Sprite GetDropSprite(PointerEventData data)
	{
		var originalObj = data.pointerDrag;
		if (originalObj == null) 
			return null;
		
		var dragMe = originalObj.GetComponent<Image>();
		if (dragMe == null)
			return null;

		return dragMe.sprite;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// This is tap-to-place: it applies the object last tapped through DragMe, but skips it
		// once it is inactive, for example after DropOut hides it.
		if (Main._Instance.selectedObject != null && Main._Instance.selectedObject.activeSelf)
		{
			StartEvent(Main._Instance.selectedObject);
		}
	}
}
