/*
 * Runs one day as a singleton. Awake reads the day from OpenLevel, enables that day's dishes and
 * spawns customers onto free spots while the state is Playing. After Counter sets TimeOver, Update
 * waits until no tips or bubbles remain, then sets Win or GameOver by comparing earn with the goal
 * in targets. Either ending closes the curtain and adds earn to the saved total. A win also saves
 * the next OpenLevel and, on every fifth day, a star count.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Per-day tuning, indexed by CurrentLevel; here only goal and angryspeed are read.
/// </summary>
[System.Serializable]
public class TargetLevel
{
	public int goal;
	public int delaytime;
	public int angryspeed;
	public int platec;
	public int potatoc;
	public int sausagec;
	public int onionc;
	public int sausagecp;
	public int onioncp;
}

public enum CharacterType
{
	Normal,
	VIP
}

public class Main : MonoBehaviour
{
	
	public static Main _Instance;
	public static GameState gameState;
	public GameObject[] characterPositions;
	public int earn;
	public int total;
	
	private List<GameObject> freePositions = new List<GameObject>();
	
	public GameObject characterPrefab;
	public GameObject selectedObject;

	public int CurrentLevel;

	public GameObject[] dishes;

	private GameObject table;

	public GameObject curtain;

	public GameObject tipsAlert;

	public GameObject menuPlay;
	public GameObject menuComplete;
	public GameObject menuGameOver;

	public int TotalTime = 120;
	public GameObject NewIngredient;

	public string[] levelsNames;

	public int goal = 100;
	public List<GameObject> busyBodies = new List<GameObject>();
	
	[SerializeField]
	public TargetLevel[] targets;

	public static int CookingTime = 4;

	int charsCounter = 0;

	// Use this for initialization
	void Awake ()
	{
		// Done in Awake so that _Instance and gameState are ready before other components' Start,
		// such as Counter's timer, which loops only while Playing.
		busyBodies.Clear();

		_Instance = this;

		tipsAlert.SetActive(false);
		menuComplete.SetActive(false);
		menuGameOver.SetActive(false);
		StartCoroutine(HideMenuPlay());

		table = GameObject.Find("Table");
		
		CurrentLevel = PlayerPrefs.GetInt("OpenLevel", 1);
		gameState = GameState.Playing;

		SetupDailyMenu();
	
		StartCoroutine(CharactersGeneration());

		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.curtain);
		curtain.SetActive(true);
	}

	void Start()
	{
	}

	IEnumerator HideMenuPlay()
	{
		menuPlay.SetActive(true);
		yield return new WaitForSeconds(2);
		menuPlay.SetActive(false);
	}

	/// <summary>
	/// All dishes are hidden first, then unlocked cumulatively by level, with the NewIngredient
	/// popup on the day a dish first appears. Level 4 adds dishes[1] with the popup and dishes[2]
	/// silently; level 5 adds nothing.
	/// </summary>
	void SetupDailyMenu()
	{
		foreach (GameObject go in dishes)
		{
			go.SetActive(false);
		}
		
		if (CurrentLevel >= 1)
		{
			dishes[0].SetActive(true);
		}
		if (CurrentLevel >= 2)
		{
			dishes[3].SetActive(true);
			if (CurrentLevel == 2)
			{
				ShowNewIngredient(dishes[3].transform.position);
			}
		}
		if (CurrentLevel >= 3)
		{
			dishes[4].SetActive(true);
			if (CurrentLevel == 3)
			{
				ShowNewIngredient(dishes[4].transform.position);
			}

		}
		if (CurrentLevel >= 4)
		{
			dishes[1].SetActive(true);
			if (CurrentLevel == 4)
			{
				ShowNewIngredient(dishes[1].transform.position);
			}
			dishes[2].SetActive(true);
			
		}
		if (CurrentLevel >= 6)
		{
			dishes[6].SetActive(true);
			if (CurrentLevel == 6)
			{
				ShowNewIngredient(dishes[6].transform.position);
			}
		}
		if (CurrentLevel >= 8)
		{
			dishes[7].SetActive(true);
			if (CurrentLevel == 8)
			{
				ShowNewIngredient(dishes[7].transform.position);
			}
		}
		if (CurrentLevel >= 11)
		{
			dishes[5].SetActive(true);
			if (CurrentLevel == 11)
			{
				ShowNewIngredient(dishes[5].transform.position);
			}
		}
	}

	void ShowNewIngredient(Vector3 pos)
	{
		NewIngredient.SetActive(true);
		NewIngredient.transform.position = pos + Vector3.up * 2 + Vector3.right * 3;
		StartCoroutine(HidePopup());
	}
	
	IEnumerator HidePopup()
	{
		yield return new WaitForSeconds(3);
		NewIngredient.SetActive(false);
	}
	
	public int GetAngryTimer()
	{
		return targets[CurrentLevel].angryspeed;
	}
	
	public int GetGoal()
	{
		return targets[CurrentLevel].goal;
	}


	/// <summary>
	/// Each pass refreshes the childless spots. If one exists, a customer spawns at x = ±1000 and
	/// walks to a random free spot, then the loop waits 10 s after the first customer and 5 s after
	/// later ones. With no free spot, it checks again next frame.
	/// </summary>
	IEnumerator CharactersGeneration()
	{
		while (gameState == GameState.Playing)
		{
			GetFreePositions();
			if (freePositions.Count > 0)
			{
				charsCounter++;
				GameObject character = Instantiate(characterPrefab) as GameObject;
				if (Random.Range(0, 2) == 0)
				{
					character.transform.position = new Vector3(1000, 6, 0);
				}
				else
				{
					character.transform.position = new Vector3(-1000, 6, 0);
				}
				character.GetComponent<Character>().StartMove(freePositions[Random.Range(0, freePositions.Count)]);
				if (charsCounter < 2)
				{
					yield return new WaitForSeconds(10);
				}
				else
				{
					yield return new WaitForSeconds(5);
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	void GetFreePositions()
	{
		freePositions.Clear();
		
		foreach(GameObject pos in characterPositions)
		{
			if (pos.transform.childCount == 0)
			{
				freePositions.Add(pos);
			}
		}
	}

	IEnumerator Hidder(GameObject meal)
	{
		yield return new WaitForEndOfFrame();
		meal.SetActive(false);

	}
	
	/// <summary>
	/// Whole meals cost 3 and single ingredients 2, shown as a popup at Trash; any other name costs
	/// nothing and stays visible.
	/// </summary>
	public void DropOut(GameObject meal)
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.trash);

		int amount = 0;
		if (meal.name == "Burger" || meal.name == "Baguette")
		{
			amount = 3;
		}
		else if (meal.name == "Onion" || meal.name == "Sausage" || meal.name == "Cutlete")
		{
			amount = 2;
		}

		if (amount > 0)
		{
			PopupText("-$"+amount, GameObject.Find("Trash").transform.position);
			earn -= amount;
			StartCoroutine(Hidder(meal));
		}
	}

	public void PopupText(string text, Vector3 pos)
	{
		GameObject popup = Instantiate(Resources.Load("Particles/PopupScores")) as GameObject;
		popup.transform.SetParent(GameObject.Find("Canvas").transform, false);
		popup.transform.position = pos;
		popup.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = text;
		Destroy(popup, 1);
	}
	
	// Update is called once per frame
	void Update () {

		// Moving on to WaitForTips right away means this branch runs once, so only one WaitForTips
		// loop is started.
		if (gameState == GameState.TimeOver)
		{
			gameState = GameState.WaitForTips;
			StartCoroutine(WaitForTips());
		}

		// Each branch activates the curtain, and an active curtain blocks both branches, so an
		// ending is not processed twice in a row.
		if (gameState == GameState.Win && !curtain.activeSelf)
		{
			curtain.SetActive(true);
			PlayerPrefs.SetInt("total", PlayerPrefs.GetInt("total") + earn);

			PlayerPrefs.SetInt("OpenLevel", CurrentLevel + 1);
			PlayerPrefs.Save();
			if (CurrentLevel % 5 == 0)
			{
				SetStars();
			}

			SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.curtainClose);
			curtain.animation.Play("curtain_close");
			AdmobAd.Instance().LoadInterstitialAd(false);
		}
		else if (gameState == GameState.GameOver && !curtain.activeSelf)
		{
			curtain.SetActive(true);
			PlayerPrefs.SetInt("total", PlayerPrefs.GetInt("total") + earn);
			PlayerPrefs.Save();

			SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.curtainClose);
			curtain.animation.Play("curtain_close");
			AdmobAd.Instance().LoadInterstitialAd(false);
		}

		// L forces a loss, W forces a win, and Q sets earn to twice the goal.
		if (Input.GetKeyDown(KeyCode.L))
		{
			gameState = GameState.GameOver;
		}

		if (Input.GetKeyDown(KeyCode.W))
		{
			gameState = GameState.Win;
		}

		if (Input.GetKeyDown(KeyCode.Q))
		{
			earn = GetGoal() * 2;
		}
	}

	void SetStars()
	{
		// The count is stored under CurrentLevel - 4, so finishing level 10 writes key 6. The
		// value counts whole multiples of the goal: 250 earned against 100 gives 2.
		PlayerPrefs.SetInt(""+(CurrentLevel-4), (earn / GetGoal()));
		PlayerPrefs.Save();
		print("stars: " + (earn / GetGoal()));
	}

	IEnumerator WaitForTips()
	{
		while (gameState == GameState.WaitForTips)
		{
			// Checked once a second: the day is settled only when no Tips or Bubble object
			// remains, and earn at or above the goal wins.
			if (GameObject.Find("Tips") == null && GameObject.Find("Bubble") == null)
			{
				if (_Instance.GetGoal() <= _Instance.earn )
				{
					gameState = GameState.Win;
				}
				else
				{
					gameState = GameState.GameOver;
				}
			}
			yield return new WaitForSeconds(1);
		}
	}
}
