/*
 * Singleton holder of the bread slots: Awake hides every child, and each Add method fills the
 * first active child whose Sausage or Onion slot is still empty, copying the dragged item's state
 * into it; the burger and onion methods also hide the dragged object.
 */
using UnityEngine;

public class Baguettes : MonoBehaviour 
{
	public static Baguettes _Instance;
	void Awake()
	{
		_Instance = this;
		foreach (Transform baguette in transform)
		{
			if (baguette.gameObject.activeSelf) baguette.gameObject.SetActive(false);
		}
	}

	public void AddSausageToBaguette(GameObject sausage) 
	{	
		foreach (Transform child in transform) 
		{
			// Children are scanned in hierarchy order, so the topmost free slot always wins; with
			// no free slot nothing happens.
			if (child.gameObject.activeSelf && !child.transform.Find("Sausage").gameObject.activeSelf) 
			{
				AddSausage(child.GetComponent<Baguette>(), sausage.GetComponent<Sausage>());
				break;
			}
		}
	}

	public void AddCutleteToBurger(GameObject sausage) 
	{	
		foreach (Transform child in transform) 
		{
			if (child.gameObject.activeSelf && !child.transform.Find("Sausage").gameObject.activeSelf) 
			{
				sausage.SetActive(false);
				child.transform.Find("Sausage").GetComponent<Sausage>().SetSausage(sausage.GetComponent<Sausage>());
				break;
			}
		}
	}

	public void AddOnionToBurger(GameObject onion) 
	{	
		foreach (Transform child in transform) 
		{
			if (child.gameObject.activeSelf && !child.transform.Find("Onion").gameObject.activeSelf) 
			{
				onion.SetActive(false);
				child.transform.Find("Onion").gameObject.SetActive(true);
				// The onion's doneness is read from a Sausage component on the dragged onion, not
				// from an Onion component.
				child.transform.Find("Onion").GetComponent<Onion>().SetStatus(onion.GetComponent<Sausage>().currentStatus);
				break;
			}
		}
	}

	public void AddSausage(Baguette baguette, Sausage s)
	{
		baguette.SetSausage(s);
	}
}
