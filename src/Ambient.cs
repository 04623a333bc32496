/*
 * Plays ambient clip 1 through this object's audio source at start, for levels 15 and below.
 */
using UnityEngine;



public class Ambient : MonoBehaviour 
{
  
    void Start () 
    {
            if (Main._Instance.CurrentLevel <= 15) 
            {
                audio.clip = SoundBase.Instance.ambient [1];
                audio.Play ();
            }
    }
   
    void Update () {
    
    }
}
