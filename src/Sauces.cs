/*
 * Shows a sauce image on a UI Image. The sauce is either the one the caller names, played with a
 * squeeze sound, or a random one that is hidden again when its bottle under Table/Sauces is
 * inactive.
 */
using UnityEngine;

public class Sauces : MonoBehaviour
{
    public Sprite[] sauces;
	// Use this for initialization
	void Start ()
    {
	    
	}

    public void SetSauce(string sauceName)
    {
        SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.squeeze);
        gameObject.SetActive(true);
        // Only "Ketchup" and "Sauce" change the sprite, and any other name leaves the previous
        // sprite showing on the activated object.
        if(sauceName == "Ketchup")
            GetComponent<UnityEngine.UI.Image>().sprite = sauces[1];
        else if (sauceName == "Sauce")
            GetComponent<UnityEngine.UI.Image>().sprite = sauces[0];

    }

    public void SetRandom()
    {
        gameObject.SetActive(true);
        GetComponent<UnityEngine.UI.Image>().sprite = sauces[Random.Range(0,sauces.Length)];
        // The check is a case-sensitive substring test on the sprite name, so sprites must contain
        // "ketchup" or "sauce" in lower case to be matched.
        if (GetComponent<UnityEngine.UI.Image>().sprite.name.Contains("ketchup") && (!GameObject.Find("Table").transform.Find("Sauces").Find("Ketchup").gameObject.activeSelf))
            gameObject.SetActive(false);
        else if (GetComponent<UnityEngine.UI.Image>().sprite.name.Contains("sauce") && (!GameObject.Find("Table").transform.Find("Sauces").Find("Sauce").gameObject.activeSelf))
            gameObject.SetActive(false);
    }
}
