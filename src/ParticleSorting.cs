using UnityEngine;

public class ParticleSorting : MonoBehaviour
{
    public int sortingOrder = 1;
    // Use this for initialization
    void Start ()
    {
        particleSystem.renderer.sortingLayerID = 1;
        particleSystem.renderer.sortingOrder = sortingOrder;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
