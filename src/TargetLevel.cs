using UnityEngine;

[System.Serializable]
public class TargetLevel 
{
    public int goal;
    public int angryspeed;
}
