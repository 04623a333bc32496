/*
 * Each child of the parent that is active, this object included, is deactivated on wake. Each time
 * this object is enabled, it waits CookingTime seconds, shows every potato, hides itself and plays
 * the done sound.
 */
using UnityEngine;
using System.Collections;

public class Potatos : MonoBehaviour
{
    public GameObject[] potatos;

    public int CookingTime = 5;

    void Awake()
    {
        foreach(Transform child in this.transform.parent)
        {
            if (child.gameObject.activeSelf)
                child.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        StartCoroutine(Cooking());
    }

    IEnumerator Cooking()
    {
        // CookingTime is counted in seconds and restarts with every enable.
        yield return new WaitForSeconds(CookingTime);

        foreach (GameObject potato in potatos)
        {
            if (!potato.activeSelf)
                potato.SetActive(true);
        }

        gameObject.SetActive(false);
        SoundBase.Instance.audio.PlayOneShot(SoundBase.Instance.done);
    }
}
