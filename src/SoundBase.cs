/*
 * Holds the game's audio clips on one object that survives scene loads. Other scripts reach it
 * through the static Instance set in Awake and play clips through its required AudioSource.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))] 
public class SoundBase : MonoBehaviour
{
    static public SoundBase Instance;

    public AudioClip click;

    public AudioClip [] angry;

    public AudioClip done;
    public AudioClip frying;

    public AudioClip[] ambient;

    public AudioClip trash;
    public AudioClip coins;
    public AudioClip drink;
    public AudioClip squeeze;

    public AudioClip curtain;
    public AudioClip curtainClose;
    public AudioClip steps;
    public AudioClip gulp;
    void Awake()
    {
        // Each later Awake points Instance at the newest object.
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
    }


    public void PlayOneSoundAtTime(AudioClip clip, float delay)
    {
        this.audio.PlayOneShot(clip);
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
