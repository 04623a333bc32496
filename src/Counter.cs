/*
 * Drives the HUD and end-of-day text labels from shared game state, and each Text with this
 * component picks its behaviour by its GameObject name. The one named Timer runs a once-per-second
 * countdown against Main's TotalTime and switches Main.gameState to TimeOver at zero. The others
 * rewrite their text every frame from Main's earnings, goal and level, or from the saved total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

public class Counter : MonoBehaviour
{
	private Text label;

	// Use this for initialization
	void Start ()
	{
		label = GetComponent<Text>();

		if (name == "Timer")
		{
			StartCoroutine(Timer());
		}
	}

	/// <summary>
	/// Each tick first takes one second off TotalTime, then splits it into minutes and seconds: 125
	/// gives 2 minutes and 125 - 120 = 5 seconds, shown as 02:05.
	/// </summary>
	IEnumerator Timer()
	{
		while (Main.gameState == GameState.Playing)
		{
			yield return new WaitForSeconds(1);
			Main._Instance.TotalTime -= 1;

			// calculate minutes and seconds
			int minutes = Mathf.FloorToInt(Main._Instance.TotalTime / 60F);
			int seconds = Mathf.FloorToInt(Main._Instance.TotalTime - minutes * 60);
			
			label.text = string.Format("{0:00}:{1:00}", minutes, seconds);

			// This clamps the display at zero and hands over to Main, whose Update moves TimeOver
			// on to WaitForTips; the state change also ends this loop.
			if (Main._Instance.TotalTime <= 0)
			{
				label.text = "00:00";
				Main.gameState = GameState.TimeOver;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (name == "Earn")
		{
			label.text = "$" + Main._Instance.earn;
		}
		if (name == "Goal")
		{
			label.text = "Goal: $" + Main._Instance.GetGoal();
		}	
		if (name == "Needed")
		{
			label.text = "Needed: $" + Main._Instance.GetGoal();
		}
		if (name == "NeededPlay")
		{
			label.text = "You need to make: $" + Main._Instance.GetGoal();
		}
		if (name == "Earned")
		{
			label.text = "Earned: $" + Main._Instance.earn;
		}
		if (name == "Total")
		{
			label.text = "Total: $" + PlayerPrefs.GetInt("total");
		}
		if (name == "NextLevelText" && Main.gameState == GameState.GameOver)
		{
			label.text = "Again";
		}		
		if (name == "DescriptionWin")
		{
			label.text = "A Successful Day!";
			if (Main._Instance.GetGoal() > Main._Instance.earn)
			{
				label.text = "You made not enough...";
			}
		}
		
		// Each block of five levels shares one entry of levelsNames: levels 1–5 use index 0, 6–10
		// use index 1, and so on up to 31–35 at index 6. The remainder mod 5 then picks the
		// weekday, so level 12 gives index 2 and Tuesday. Outside 1–35 the name part stays empty.
		if (name == "DayNumber")
		{
			string levelName = string.Empty;
			
			if (Main._Instance.CurrentLevel >= 1 && Main._Instance.CurrentLevel <= 5)
			{
				levelName = Main._Instance.levelsNames[0];
			}
			else if (Main._Instance.CurrentLevel >= 6 && Main._Instance.CurrentLevel <= 10)
			{
				levelName = Main._Instance.levelsNames[1];
			}
			else if (Main._Instance.CurrentLevel >= 11 && Main._Instance.CurrentLevel <= 15)
			{
				levelName = Main._Instance.levelsNames[2];
			}
			else if (Main._Instance.CurrentLevel >= 16 && Main._Instance.CurrentLevel <= 20)
			{
				levelName = Main._Instance.levelsNames[3];
			}
			else if (Main._Instance.CurrentLevel >= 21 && Main._Instance.CurrentLevel <= 25)
			{
				levelName = Main._Instance.levelsNames[4];
			}
			else if (Main._Instance.CurrentLevel >= 26 && Main._Instance.CurrentLevel <= 30)
			{
				levelName = Main._Instance.levelsNames[5];
			}
			else if (Main._Instance.CurrentLevel >= 31 && Main._Instance.CurrentLevel <= 35)
			{
				levelName = Main._Instance.levelsNames[6];
			}
			if (Main._Instance.CurrentLevel % 5 == 1)
			{
				label.text = levelName + " - Monday!";
			}		
			if (Main._Instance.CurrentLevel % 5 == 2)
			{
				label.text = levelName + " - Tuesday!";
			}
			if (Main._Instance.CurrentLevel % 5 == 3)
			{
				label.text = levelName + " - Wednesday!";
			}
			if (Main._Instance.CurrentLevel % 5 == 4)
			{
				label.text = levelName + " - Thursday!";
			}
			if (Main._Instance.CurrentLevel % 5 == 0)
			{
				label.text = levelName + " - Friday!";
			}
		}
	}
}
