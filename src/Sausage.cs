/*
 * Steps a food item through its stats sprites over time while it sits under a parent named
 * Sausages, Cutletes or Onions. At status 2 it plays the done sound and turns on readylight. It
 * can also copy another Sausage's status and hide that source once the frame ends.
 */
using UnityEngine;
using System.Collections;

public class Sausage : MonoBehaviour
{

    public Sprite [] stats;

    public int currentStatus = 0;

    public GameObject readylight;

    void OnEnable()
    {
        if (transform.parent != null)
        {
            if (transform.parent.name == "Sausages" || transform.parent.name == "Cutletes" || transform.parent.name == "Onions")
            {
                StartCoroutine(Cooking());
            }
        }
    }

    /// <summary>
    /// Turning the light off on disable keeps it from staying lit after the item is hidden.
    /// </summary>
    void OnDisable()
    {
        if (readylight != null)
        {
            readylight.SetActive(false);
        }
    }

    IEnumerator Cooking()
    {
        // Every enable restarts cooking from the first sprite, whatever status was set before.
        currentStatus = 0;
        GetComponent<UnityEngine.UI.Image>().sprite = stats[0];
        // Each step waits Main.CookingTime, and steps from status 2 onward wait twice that. For
        // example, with CookingTime 3 and four sprites, status 1 comes at 3s, 2 at 6s and 3 at
        // 12s.
        while (currentStatus < stats.Length-1)
        {
            yield return new WaitForSeconds(Main.CookingTime);
            if (currentStatus >= 2)
            {
                yield return new WaitForSeconds(Main.CookingTime);
            }
            currentStatus += 1;
            if (currentStatus == 2)
            {
                SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.done);
            }
            SetStatus(currentStatus);

            // The light is on only at status 2 and goes off again once cooking moves past it.
            if (currentStatus == 2)
            {
                readylight.SetActive(true);
            }
            else
            {
                readylight.SetActive(false);
            }
        }
    }

    public void SetStatus(int status)
    {
        currentStatus = status;
        GetComponent<UnityEngine.UI.Image>().sprite = stats[currentStatus];
    }


    public void SetSausage(Sausage sausage)
    {
        gameObject.SetActive(true);
        SetStatus(sausage.currentStatus);
        StartCoroutine(Hidding(sausage.gameObject));
    }

    IEnumerator Hidding(GameObject sausage)
    {
        yield return new WaitForEndOfFrame();
        sausage.SetActive(false);
    }
    // Update is called once per frame
	void Update () 
    {
	    
	}
}
