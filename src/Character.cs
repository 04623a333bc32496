/*
 * Runs one customer: Start claims a body prefab whose name is not yet in Main's shared busyBodies
 * list and clones it, and StartMove walks the customer to a spot, after which GenerateOrder fills
 * a bubble with random burger, drink and potato copies and starts a mood timer. AddMeal crosses
 * off served items that match by name, and once all are served the tip is scored and dropped
 * before the customer walks off. If mood runs out the customer leaves with no tip. Leaving waits
 * for the tip to disappear, then frees the body name and destroys the customer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Character : MonoBehaviour, IPointerDownHandler
{
	public GameObject[] burgers;
	public GameObject[] drinks;
	public GameObject[] potato;
	public Image mood;
	public Sprite[] smiles;
	public GameObject burgerOrder;
	public GameObject drinkOrder;
	public GameObject[] potatoOrder = new GameObject[3];
	private int smile;
	private bool feeded;
	/// <summary>
	/// Two x targets for leaving; MoveOut picks one at random, so the customer exits left or right.
	/// </summary>
	private int[] dest = new int[]{1500, -1500};
	private GameObject bubble;
	/// <summary>
	/// Running tip total; it starts at 1 for each order and is cut back to 1 for an underdone
	/// sausage.
	/// </summary>
	private int tips;
	private Animator EyebrowsAnimator;
	/// <summary>
	/// Set when a fully served customer leaves without tipping; a double click sets stopped, which
	/// makes MoveOut drop the tip after all.
	/// </summary>
	private bool runOut;
	private bool stopped;
	private int clicks;
	private GameObject tip;
	public Sprite colaIcon;
	public Sprite juiceIcon;
	public GameObject[] bodies;
	private GameObject body;

	/// <summary>
	/// Mood level, where 0 is happiest and each step shows the next sprite; setting it to 2 or 3
	/// shakes the customer and plays an angry sound, while Feed writes the field directly so
	/// calming makes no sound.
	/// </summary>
	public int Smile
	{
		get{return smile;}
		set
		{
			smile = value;
			if (smile == 2)
			{
				StartCoroutine(Shake());
				SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.angry[0]);
			}
			if (smile == 3)
			{
				StartCoroutine(Shake());
				SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.angry[Random.Range(0, SoundBase.Instance.angry.Length)]);
			}
		}
	}

	void Start()
	{
		GameObject _body = GetFreeBody();
		// With no free body Start returns before any setup.
		if (_body == null) return;
		body = Instantiate(_body) as GameObject;
		body.name = _body.name;
		body.transform.SetParent(this.transform);
		body.transform.localScale = Vector3.one;
		// The prefab's world position is used as the clone's local offset under the customer.
		body.transform.localPosition = _body.transform.position;
		body.SetActive(true);
		mood = body.transform.Find("Mood").GetComponent<Image>();
		bubble = body.transform.Find("Bubble").gameObject;
		// Moving the bubble to the last sibling draws it over the body.
		bubble.transform.SetAsLastSibling();
		bubble.transform.localScale = new Vector3(1, 0.9f, 1);
		EyebrowsAnimator = transform.GetChild(0).GetComponentInChildren<Animator>();
	}

	void Update()
	{
	}

	GameObject GetFreeBody()
	{
		GameObject newBody = null;
		// Draws random prefabs until one whose name is not in busyBodies turns up, and returns
		// null once five are busy; bodies are matched by name only.
		while(Main._Instance.busyBodies.Count < 5) 
		{
			newBody = bodies[Random.Range(0, bodies.Length)];		
			if (Main._Instance.busyBodies.Find(myItem => myItem.name == newBody.name) == null)
			{
				Main._Instance.busyBodies.Add(newBody);
				return newBody;
			}
		}	
		return null;
	}

    private void GenerateOrder()
    {
        tips = 1;
        bubble.SetActive(true);
		bubble.transform.localPosition = new Vector3(bubble.transform.localPosition.x, 320, 0);
        GetComponent<DropMe>().enabled = true;

        burgerOrder = burgers[Random.Range(0, burgers.Length)];
        // A burger whose holder is inactive falls back to burgers[0].
        if (!burgerOrder.transform.parent.gameObject.activeInHierarchy) burgerOrder = burgers[0];
        drinkOrder = drinks[Random.Range(0, drinks.Length)];
        // A drink template that is switched off is left out of the order.
        if (drinkOrder != null && !drinkOrder.activeSelf) drinkOrder = null;
        // Only slot 1 of potatoOrder is picked at random here, and only when the table's Potatos
        // object is active.
        if (GameObject.Find("Table").transform.Find("Potatos").gameObject.activeSelf) potatoOrder[1] = potato[Random.Range(0, potato.Length)];
        if (burgerOrder != null && burgerOrder.transform.parent.gameObject.activeSelf)
        {
            burgerOrder = Instantiate(burgerOrder, new Vector3(-63, 5, 0), Quaternion.identity) as GameObject;
			// A baguette sits a little further left in the bubble than a burger.
			if (burgerOrder.name == "Baguette(Clone)") burgerOrder.transform.position = new Vector3(-75, 5, 0);
            burgerOrder.transform.localScale = Vector3.one * 0.65f;
            // Removing "(Clone)" lets AddMeal match served items against the order by name.
            burgerOrder.name = burgerOrder.name.Replace("(Clone)", string.Empty);
            burgerOrder.transform.SetParent(bubble.transform, false);
            burgerOrder.GetComponent<Baguette>().Generate();
            // Order copies are display-only, so dragging and dropping are turned off on them.
            burgerOrder.GetComponent<DropMe>().enabled = false;
            burgerOrder.GetComponent<DragMe>().enabled = false;
            burgerOrder.SetActive(true);
        }
        if (drinkOrder != null && drinkOrder.activeSelf)
        {
            drinkOrder = Instantiate(drinkOrder, new Vector3(70, 0, 0), Quaternion.identity) as GameObject;
            drinkOrder.transform.localScale = Vector3.one * 0.7f;
            drinkOrder.name = drinkOrder.name.Replace("(Clone)", string.Empty);
            if (drinkOrder.name == "Juce") drinkOrder.GetComponent<Image>().sprite = juiceIcon;
            else if (drinkOrder.name == "Cola") drinkOrder.GetComponent<Image>().sprite = colaIcon;
            drinkOrder.GetComponent<Image>().SetNativeSize();
            drinkOrder.transform.SetParent(bubble.transform, false);
            drinkOrder.SetActive(true);
            drinkOrder.GetComponent<DragMe>().enabled = false;
        }	
		int i = 0;
		foreach (var potatoPiece in potatoOrder) 
		{
			if (potatoPiece != null && potatoPiece.transform.parent.gameObject.activeSelf) 
			{
				// Each piece is offset by its slot index i; slot 1 lands at (10, -5) inside the
				// bubble.
				potatoOrder[i] = Instantiate(potatoPiece, new Vector3(0 + (i * 10), (0 - (i * 5)), 0), Quaternion.identity) as GameObject;
				potatoOrder[i].transform.localScale = Vector3.one * 0.7f;
				potatoOrder[i].name = potatoOrder[i].name.Replace("(Clone)", string.Empty);
				potatoOrder[i].transform.SetParent(bubble.transform, false);
				potatoOrder[i].SetActive(true);
				potatoOrder[i].GetComponent<DragMe>().enabled = false;
			}
			i++;
		}
			
		StartCoroutine(SmileProgress());
	}

    public void StartMove(GameObject pos)
    {
        gameObject.SetActive(true);
        transform.SetParent(pos.transform, false);
		// Moving the spot to the front of its siblings draws this customer behind those placed
		// earlier.
		transform.parent.SetAsFirstSibling();
        StartCoroutine(StartMoving(pos));
    }

	public void PlayStepSound()
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.steps);
	}

    IEnumerator StartMoving(GameObject pos)
    {
        animation.Play("moving");
        float startTime = Time.time;
        Vector3 startPos = transform.localPosition;
        float speed = 0.3f;
        float distCovered = 0;
        while (distCovered < 1)
        {
            // At speed 0.3 the walk takes about 3.3 seconds; Lerp clamps values past 1, so the
            // last step lands on the target.
            distCovered = (Time.time - startTime) * speed;
            transform.localPosition = Vector3.Lerp(startPos, pos.transform.position, distCovered);
            yield return new WaitForEndOfFrame();
        }
        // The order only appears once the customer has arrived.
        GenerateOrder();
        animation.Stop();
    }

    private void Feed()
    {
        feeded = true;
        // Each served item lowers mood by one, not below 0, and sets feeded so the next anger tick
        // is skipped.
        smile = Mathf.Clamp(smile - 1, 0, smiles.Length);
        mood.sprite = smiles[Smile];
    }

    public void AddMeal(GameObject meal)
    {
        // Items are ignored while no bubble is shown, both before arrival and while leaving.
        if (!bubble.activeSelf) return;
        // A burger only counts once its sausage slot is filled.
        if (burgerOrder != null && meal.name == burgerOrder.name && meal.transform.Find("Sausage").gameObject.activeSelf)
        {
            Feed();
            CheckBurger(meal);
            StartCoroutine(Hidder(meal));
            burgerOrder.SetActive(false);
            burgerOrder = null;
        }
        if (drinkOrder != null && meal.name == drinkOrder.name)
        {
            Feed();
            tips++;
            drinkOrder.SetActive(false);
            drinkOrder = null;
        }
        int i = -1;
        // At most one potato slot is served per call.
        foreach (var potatoPiece in potatoOrder)
        {
			i++;
            if (potatoPiece == null) continue;
            if (meal.name == potatoPiece.name)
            {
                Feed();
                tips++;
                StartCoroutine(Hidder(meal));
                potatoPiece.SetActive(false);
				potatoOrder[i] = null;
                break;
            }
        }
        // Runs after every call, even when nothing matched, so the gulp sound plays each time.
        CheckFulness();
    }

    void CheckBurger(GameObject burger)
    {
        // For a fresh order with a well-done sausage: 1 + 3..9 + 10..14 gives 14 to 24 before the
        // sauce and onion bonuses.
        tips += Random.Range(3, 10);
        int status = burger.transform.Find("Sausage").GetComponent<Sausage>().currentStatus;

        if (status == 2) tips += Random.Range(10, 15);
        else tips += Random.Range(1, 5);
        // A sausage with status below 2 resets everything earned so far, drinks included, to 1 and
        // skips the topping bonuses.
        if (status < 2) 
        {
			tips = 1;
			return;	
		}
        // Если есть соус, и он соответствует
		if (burgerOrder.transform.Find("BaguetteSause").gameObject.activeSelf && burger.transform.Find("BaguetteSause").gameObject.activeSelf && burgerOrder.transform.Find("BaguetteSause").GetComponent<Image>().sprite == burger.transform.Find("BaguetteSause").GetComponent<Image>().sprite) tips += Random.Range(5, 10);
        // Если есть луковица
		if (burgerOrder.transform.Find("Onion").gameObject.activeSelf && burger.transform.Find("Onion").gameObject.activeSelf)
		{
			// Onion status 1 earns 5..9 more, any other status 1..4; this only applies when both
			// the order and the meal have an onion.
			status = burger.transform.Find("Onion").GetComponent<Onion>().currentStatus;
			if (status == 1) tips += Random.Range(5, 10);
			else tips += Random.Range(1, 5);
		}
	}

    private void CheckFulness()
    {
        SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.gulp);	
        // The order counts as complete only when the burger, the drink and all three potato slots
        // are null.
        if (burgerOrder == null && drinkOrder == null && potatoOrder[0] == null && potatoOrder[1] == null && potatoOrder[2] == null)
        {
            // Past level 20 a finished customer has a one-in-two chance of running off without
            // tipping.
            if (Random.Range(0, 2) == 0 && Main._Instance.CurrentLevel > 20) runOut = true;
            PutTips();
        }
    }

    void PutTips()
    {   
        if (!runOut)
        {
            // The tip prefab comes from Resources, placed at the customer's x and at height 10
            // inside Tips_Container.
            tip = Instantiate(Resources.Load("Tips")) as GameObject;
			tip.name = "Tips";
            tip.transform.SetParent(GameObject.Find("Tips_Container").transform, false);
            tip.transform.position = gameObject.transform.position;
			tip.transform.localPosition = new Vector3(tip.transform.localPosition.x, 10, 0);
            tip.transform.GetChild(0).GetComponent<Tips>().amount = tips;
        }      
        StartCoroutine(MoveOut());
    }

    IEnumerator Hidder(GameObject meal)
    {
        yield return new WaitForEndOfFrame();
        meal.SetActive(false);
    }

    IEnumerator MoveOut()
    {
		transform.parent.SetAsFirstSibling();
        yield return new WaitForSeconds(0.1f);
        bubble.SetActive(false);
        animation.Play("moving");
        float startTime = Time.time;
        Vector3 startPos = transform.localPosition;
        // The exit point is 1500 to the left or right, at height 6.
        Vector3 pos = new Vector3(dest[Random.Range(0, dest.Length)], 6, 0);
        float speed = 0.2f;
        // At 0.5 a runner crosses in about 2 seconds, against 5 seconds at the normal 0.2.
        if (runOut) speed = 0.5f;
        float distCovered = 0;
        while (distCovered < 1)
        {
            // Being double-clicked while running stops the runner: PutTips drops the tip and
            // starts a new MoveOut with runOut cleared, and this walk ends.
            if (runOut && stopped) 
            {
                runOut = false;
                PutTips();
                yield break;
            }
            distCovered = (Time.time - startTime) * speed;
            transform.localPosition = Vector3.Lerp(startPos, pos, distCovered);
            yield return new WaitForEndOfFrame();
        }
        // Waits until the dropped tip has been destroyed elsewhere; when there is no tip this
        // passes at once.
        while(tip != null) 
        {
			yield return new WaitForEndOfFrame();
		}
		if (tip == null)
		{
			// Frees the body name so later customers can pick that body.
			Main._Instance.busyBodies.Remove(Main._Instance.busyBodies.Find(myItem => myItem.name == body.name));
			Destroy(gameObject);	
		}
    }

    IEnumerator SmileProgress()
    {
        // Each pass shows the mood, waits Main's anger interval, then worsens mood by one unless
        // an item was served meanwhile; when Smile reaches smiles.Length the customer leaves with
        // no tip.
        while (Smile < smiles.Length)
        {
            mood.sprite = smiles[Smile];
            yield return new WaitForSeconds(Main._Instance.GetAngryTimer());
            // A hidden bubble means the customer is already leaving, so the timer stops.
            if (!bubble.activeSelf) yield break;
            if (feeded) feeded = false;
            else
            {
                Smile++;
				EyebrowsAnimator.SetInteger("mood", Smile);
            }
        }
        StartCoroutine(MoveOut());
    }

    void OnMouseDown()
    {
        // Each click starts its own one-second reset, so two clicks within a second count as a
        // double click.
        StartCoroutine(DoubleClickCounter());
		clicks++;
		if (clicks > 1 && runOut) stopped = true;
    }

	IEnumerator Shake()
	{
		if (Smile >= 3) 
		{
			GameObject steam = Instantiate(Resources.Load("Particles/GasLeak")) as GameObject;
			steam.transform.SetParent(this.transform);
			steam.transform.localPosition = Vector3.zero + Vector3.up * -20;
			// The homeless body gets its steam placed lower.
			if (transform.GetChild(0).name == "homeless") steam.transform.localPosition = Vector3.zero + Vector3.up * -60;
		}

		// Mood 0 or 1 shakes with amplitude 1; mood 3 or higher shakes with amplitude 3.
		float shakeAmplitude = Mathf.Clamp(Smile, 1, 3);
		
		// Each cycle moves +1, -2 and +1 steps, one per frame, so the body ends where it started
		// after about 1500 frames.
		for (int i = 0; i < 500; i++)
		{
			transform.GetChild(0).position = new Vector3(transform.GetChild(0).position.x + (0.01f * shakeAmplitude), transform.GetChild(0).position.y, 0); 
			yield return new WaitForEndOfFrame();
			transform.GetChild(0).position = new Vector3(transform.GetChild(0).position.x - (0.02f * shakeAmplitude), transform.GetChild(0).position.y, 0); 
			yield return new WaitForEndOfFrame();
			transform.GetChild(0).position = new Vector3(transform.GetChild(0).position.x + (0.01f * shakeAmplitude), transform.GetChild(0).position.y, 0); 
			yield return new WaitForEndOfFrame();
		}
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// Pointer presses go through the same click counting as mouse clicks.
		OnMouseDown();
	}
	
	IEnumerator DoubleClickCounter()
	{
		yield return new WaitForSeconds(1f);
		clicks = 0;
	}
}
