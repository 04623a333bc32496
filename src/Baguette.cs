/*
 * Controls one bread item: when enabled under the Baguettes or Burgers holder it hides its
 * fillings and freezes its animation at the first frame; Generate fills it at random for an order,
 * and SetSausage restarts the animation and passes a sausage on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Baguette : MonoBehaviour
{
	private Sausage sausage;

	void Start ()
	{
		sausage = transform.GetComponentsInChildren<Sausage>(true)[0];
	}

	void OnEnable()
	{
		if (transform.parent)
		{
			if (transform.parent.name == "Baguettes" || transform.parent.name == "Burgers")
			{
				if (animation != null) 
				{
					animation["baguette"].enabled = true;
					animation["baguette"].time = 0;
					// Speed 0 holds frame one until Generate or SetSausage sets speed to 1.
					animation["baguette"].speed = 0; 
					animation.Play("baguette");
				}
				transform.Find("Sausage").gameObject.SetActive(false);
				transform.Find("BaguetteSause").gameObject.SetActive(false);
				transform.Find("Onion").gameObject.SetActive(false);
			}
		}
	}

	void Update ()
	{
	}

	public void Generate() 
	{
		if (animation != null) 
		{
			animation["baguette"].speed = 1;
			animation.Play();
		}
		// Each topping has a one-in-two chance; the onion also needs the table's Onions object to
		// be active.
		if (Random.Range(0, 2) == 0 && GameObject.Find("Table").transform.Find("Onions").gameObject.activeSelf) transform.Find("Onion").gameObject.SetActive(true);
		if (Random.Range(0, 2) == 0) transform.Find("BaguetteSause").GetComponent<Sauces>().SetRandom();
		transform.Find("Sausage").gameObject.SetActive(true);
		transform.Find("Sausage").GetComponent<Sausage>().SetStatus(2);
	}

	public void SetSausage(Sausage s)
	{
		if (animation != null) animation["baguette"].speed = 1;
		sausage.SetSausage(s);
	}
}
