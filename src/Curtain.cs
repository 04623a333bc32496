/*
 * Handles the ends of the curtain animations: opened hides the curtain, and closed shows the win
 * or game-over menu that matches Main.gameState.
 */
using UnityEngine;

public class Curtain : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
	    
	}
	
    public void opened()
    {
        gameObject.SetActive(false);
    }

    public void closed()
    {
        if(Main.gameState == GameState.Win)
            Main._Instance.menuComplete.SetActive(true);
        else if (Main.gameState == GameState.GameOver)
            Main._Instance.menuGameOver.SetActive(true);
    }
}
