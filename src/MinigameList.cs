/*
 * Menu button handler: touching the dice game entry loads DiceGameScene by name.
 */
using UnityEngine;

public class MinigameList : MonoBehaviour
{
    public void TouchDiceGame()
    {
        SimpleScript.LoadScene("DiceGameScene");
    }
}
