using UnityEngine;

/// <summary>
/// The lobby's list of mini games (UI/Lobby/MiniGameUI/MinigameList); its dice game button opens the dice game scene.
/// </summary>
public class MinigameList : MonoBehaviour
{
    public void TouchDiceGame()
    {
        SimpleScript.LoadScene("DiceGameScene");
    }
}
