/*
 * Gives a button a handler that closes the application.
 */
using UnityEngine;

public class GameSaveLoadDoneUI : MonoBehaviour 
{
    public void TouchGameOff()
    {
       Application.Quit(); 
    }
}
