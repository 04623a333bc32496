/*
 * Handles a tapped tip. It plays the coin sound, pops up its amount as text and flies to the
 * object named Earn. When it arrives, it adds its amount to Main's earn total and destroys its
 * parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class Tips : MonoBehaviour, IPointerDownHandler {

    public int amount;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    public void down()
    {
    }
    public void OnPointerDown(PointerEventData eventData)
    {

        SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.coins);
        Main._Instance.PopupText("$" + amount, transform.position);
        // An active object named Earn must exist when the tip is tapped.
        StartCoroutine(StartMoving(GameObject.Find("Earn")));
    }
    IEnumerator StartMoving(GameObject pos)
    {
        float startTime = Time.time;
        Vector3 startPos = transform.position;
        float speed = 5;
        float distCovered = 0;
        // Progress grows by 5 per second, so the flight takes about a fifth of a second and
        // follows Earn if Earn moves.
        while (distCovered < 1)
        {
            distCovered = (Time.time - startTime) * speed;
            transform.position = Vector3.Lerp(startPos, pos.transform.position, distCovered);
            yield return new WaitForEndOfFrame();
        }

        Main._Instance.earn += amount;
        // Destroying the parent also removes this object, which sits under it.
        Destroy(transform.parent.gameObject);
    }
}
