/*
 * Sets up one level-select button from saved progress. The value stored under num lights up to
 * three stars and, when non-zero, unlocks nextLevel; when it is zero, nextLevel shows its Lock and
 * its Button is disabled.
 */
using UnityEngine;

using UnityEngine.UI;

public class Level : MonoBehaviour
{

	public int num;
	public Level nextLevel;
	
	Transform[] stars = new Transform[3];
	
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1.0f;
		stars[0] = transform.Find("Stars").Find("Star1");
		stars[1] = transform.Find("Stars").Find("Star2");
		stars[2] = transform.Find("Stars").Find("Star3");
		if (num >= 1)
		{
			if (PlayerPrefs.GetInt(""+ num) == 0)
			{
				LockLevel();
			}
			else
			{
				SetStars();
				UnLockLevel();
			}
		}
	}

	void SetStars()
	{
		// The loop also stops at stars.Length, so a stored 5 still lights only three stars.
		for (int i = 0; i < PlayerPrefs.GetInt(""+ num) && i < stars.Length; i++)
		{
			stars[i].gameObject.SetActive(true);
		}
	}

	void LockLevel()
	{
		if (nextLevel !=  null)
		{
			nextLevel.transform.Find("Lock").gameObject.SetActive(true);
			nextLevel.GetComponent<Button>().enabled = false;
		}
	}

	void UnLockLevel()
	{
		if (nextLevel !=  null)
		{
			nextLevel.transform.Find("Lock").gameObject.SetActive(false);
			nextLevel.GetComponent<Button>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
