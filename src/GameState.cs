/*
 * Lists the game's states, including pause, win, time-out and waiting for tips.
 */
using UnityEngine;

public enum GameState
{
    Playing, GameOver, Pause, Win, TimeOver,WaitForTips
}
