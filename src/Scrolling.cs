/*
 * Pages a horizontal UI strip by dragging. A drag, when no slide is running, starts a coroutine
 * that moves the strip 1300 local units in the drag's direction, provided its x lies within the
 * limits. The coroutine also changes the page index and highlights the matching navigation point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
public class Scrolling : MonoBehaviour, IDragHandler
{

    /// <summary>
    /// Stays true for the whole slide, so drag events are ignored until the slide ends.
    /// </summary>
    bool moving = false;

    public GameObject [] navPoints;
    public Sprite [] pointStatuses;

    /// <summary>
    /// Indexes navPoints and starts at 0, rising for leftward slides and falling for rightward
    /// ones.
    /// </summary>
    int page = 0;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
	
	/// <summary>
	/// Puts the strip's x at the pointer's projected world position, keeping y and z, and does
	/// nothing when the projection fails.
	/// </summary>
	void Move(PointerEventData eventData)
	{
		Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos)) 
		{
				transform.position = new Vector3(globalMousePos.x, transform.position.y, transform.position.z);
				print(globalMousePos);
		}
	}

    public void OnDrag(PointerEventData eventData)
    {
        if (moving)
            return;
        
        // A leftward drag slides the strip left only while x is above -1000, and a rightward drag
        // slides it right only while x is below 1100.
        if (eventData.delta.x < 0)
        {
            if (transform.localPosition.x > -1000)
            {
                StartCoroutine(MoveCor(1300));
            }
        }
        if (eventData.delta.x > 0)
        {
            if (transform.localPosition.x < 1100)
            {
                StartCoroutine(MoveCor(-1300));
            }
        }
    }

    void ResetPoints()
    {
        foreach (GameObject point in navPoints)
        {
            point.GetComponent<UnityEngine.UI.Image>().sprite = pointStatuses[0];
            point.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        }
    }

    IEnumerator MoveCor(float distance)
    {

        if (distance > 0)
        {
            page += 1;
        }
        else
        {
            page -= 1;
        }
        // Every point gets the plain sprite before the current page's point gets pointStatuses[1],
        // resized to its native size.
        ResetPoints();
        navPoints[page].GetComponent<UnityEngine.UI.Image>().sprite = pointStatuses[1];
        navPoints[page].GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        moving = true;
        float startTime = Time.time;
        Vector3 startPos = transform.localPosition;
        Vector3 pos = distance * Vector3.left + startPos;
        float speed = 3;
        float distCovered = 0;
        // Progress grows by 3 per second, so a slide lasts about a third of a second, and Lerp
        // clamps any progress past 1 to the target.
        while (distCovered < 1)
        {
            distCovered = (Time.time - startTime) * speed;
            transform.localPosition = Vector3.Lerp(startPos, pos, distCovered);
            yield return new WaitForEndOfFrame();
        }
        moving = false;
        transform.localPosition = pos;
    }
}
