/*
 * Shows an onion image that copies the cooking status of a source object's Sausage component, then
 * hides that source once the current frame ends.
 */
using UnityEngine;
using System.Collections;

public class Onion : MonoBehaviour
{
    public Sprite[] onionStatus;

    public int currentStatus = 0;
	// Use this for initialization
	void Start ()
    {
	
	}

    public void SetOnion(GameObject onion)
    {
        gameObject.SetActive(true);

        // The source must carry a Sausage component, and its status is used as an index into
        // onionStatus.
        SetStatus(onion.GetComponent<Sausage>().currentStatus);

        StartCoroutine(Hidding(onion));
    }

    public void SetStatus(int status)
    {
        currentStatus = status;
        GetComponent<UnityEngine.UI.Image>().sprite = onionStatus[currentStatus];
    }

    IEnumerator Hidding(GameObject onion)
    {
        yield return new WaitForEndOfFrame();
        onion.SetActive(false);
    }
}
