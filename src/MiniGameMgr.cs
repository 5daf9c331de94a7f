using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manager of the mini game scene; its _MainUI is the parent of that scene's popups.
/// </summary>
public class MiniGameMgr : MonoBehaviour
{
    public static MiniGameMgr Singleton = null;

    /// <summary>
    /// Cash rewards won since the game started; after three, reward slots stop offering cash.
    /// </summary>
    public static int _GetCash = 0;

    public GameObject _MainUI;

    void Awake()
    {
        Singleton = this;
    }

    public void Restart()
    {
        SimpleScript.LoadScene(SceneManager.GetActiveScene().name);
    }
}
