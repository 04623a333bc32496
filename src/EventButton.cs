/*
 * Holds UI button callbacks. Cooking buttons reveal the next hidden slot under the pressed
 * transform, while menu buttons change scenes, pause the game and toggle sound. OpenLevel and
 * Sound are kept in PlayerPrefs, and Main reads OpenLevel when the Game scene loads.
 */
using UnityEngine;

public class EventButton : MonoBehaviour
{
	public static EventButton _Instance;

	// Use this for initialization
	void Start ()
	{
		_Instance = this;
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Only the first inactive child is activated, so each press fills one slot; once every child
	/// is active, a press does nothing.
	/// </summary>
	public void AddSausage(Transform button)
	{
		foreach (Transform child in button)
		{
			if (!child.gameObject.activeSelf)
			{
				SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.frying);
				child.gameObject.SetActive(true);
				break;
			}
		}
	}

	public void AddBaguette(Transform button)
	{
		foreach (Transform child in button)
		{
			if (!child.gameObject.activeSelf)
			{
				child.gameObject.SetActive(true);
				break;
			}
		}
	}
	
	public void AddOnion(Transform button)
	{
		foreach (Transform child in button)
		{
			if (!child.gameObject.activeSelf)
			{
				SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.frying);
				child.gameObject.SetActive(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Only an inactive child named CookingPotato is ever shown; any other inactive children are
	/// skipped.
	/// </summary>
	public void AddPotato(Transform button)
	{
		foreach (Transform child in button)
		{
			if (!child.gameObject.activeSelf)
			{
				if (child.name == "CookingPotato")
				{
					SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.frying);
					child.gameObject.SetActive(true);
					break;
				}
			}
		}
	}

	// ------------------PUBLIC FUNCTIONS LINKS----------------

	public void OpenLevel(int level)
	{
		PlayerPrefs.SetInt("OpenLevel", level);
		PlayerPrefs.Save();
		Application.LoadLevel("Game");
	}
	
	public void StartNextDay()
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.click);

		if (Main.gameState == GameState.Win)
		{
			// Main has already saved OpenLevel as CurrentLevel + 1, so a win on days 1–4 of a
			// block goes straight on, while a Friday (level % 5 == 0) returns to level select. Any
			// other state replays the same saved level.
			if (Main._Instance.CurrentLevel % 5 > 0)
			{
				Application.LoadLevel("Game");
			}
			else
			{
				Application.LoadLevel("Select");
			}
		}
		else
			Application.LoadLevel("Game");
	}
	
	public void SelectLevels()
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.click);

		Application.LoadLevel("Select");
		AdmobAd.Instance().LoadInterstitialAd(false);
	}
	
	public void MainMenu()
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.click);

		Application.LoadLevel("Main");
	}
	
	public void Pause()
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.click);
		
		// timeScale serves as the pause flag: 1 pauses and shows MenuPause, 0 resumes, and any
		// other value leaves the press without effect.
		if (Time.timeScale == 1.0f)
		{
			Time.timeScale = 0.0f;
			transform.Find("MenuPause").gameObject.SetActive(true);
		}		
		else if (Time.timeScale == 0.0f)
		{
			Time.timeScale = 1.0f;
			transform.Find("MenuPause").gameObject.SetActive(false);
		}
	}
	
	public void Sound(GameObject offStripe)
	{
		SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.click);

		// Only a stored 1 counts as on; any other value, including a missing key, makes this press
		// turn sound on.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
			Camera.main.GetComponent<AudioListener>().enabled = false;
			offStripe.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
			Camera.main.GetComponent<AudioListener>().enabled = true;
			offStripe.SetActive(false);
		}
	}
}
