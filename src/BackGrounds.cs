/*
 * Picks this UI image's background sprite once at start from the current level, one sprite for
 * each band of five levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGrounds : MonoBehaviour 
{
	/// <summary>
	/// Needs at least nine entries, one for each five-level band.
	/// </summary>
	public Sprite[] images;
    void Start ()
	{

            // The band index is (level - 1) / 5: level 7 falls in 6–10 and gets images[1]; levels
            // outside 1–45 leave the sprite unchanged.
            if (Main._Instance.CurrentLevel >= 1 && Main._Instance.CurrentLevel <= 5) GetComponent<Image>().sprite = images[0];

            if (Main._Instance.CurrentLevel >= 6 && Main._Instance.CurrentLevel <= 10) GetComponent<Image>().sprite = images[1];

            if (Main._Instance.CurrentLevel >= 11 && Main._Instance.CurrentLevel <= 15) GetComponent<Image>().sprite = images[2];

			if (Main._Instance.CurrentLevel >= 16 && Main._Instance.CurrentLevel <= 20) GetComponent<Image>().sprite = images[3];

			if (Main._Instance.CurrentLevel >= 21 && Main._Instance.CurrentLevel <= 25) GetComponent<Image>().sprite = images[4];

			if (Main._Instance.CurrentLevel >= 26 && Main._Instance.CurrentLevel <= 30) GetComponent<Image>().sprite = images[5];

			if (Main._Instance.CurrentLevel >= 31 && Main._Instance.CurrentLevel <= 35) GetComponent<Image>().sprite = images[6];

			if (Main._Instance.CurrentLevel >= 36 && Main._Instance.CurrentLevel <= 40) GetComponent<Image>().sprite = images[7];

			if (Main._Instance.CurrentLevel >= 41 && Main._Instance.CurrentLevel <= 45) GetComponent<Image>().sprite = images[8];
	
	}

    void Update()
    {
        
    }
}
