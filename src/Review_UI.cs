/*
 * Greets the player by nickname, sets Review to 1 in PlayerPrefs, and can open a store link or
 * destroy itself.
 */
using UnityEngine;

public class Review_UI : MonoBehaviour {
    public UILabel _TextLabel;

    void Start()
    {
        _TextLabel.text = MyUtil.GetLocalizeTextWithKey("Review_01", UserMgr.Singleton._Nick);

        PlayerPrefs.SetInt("Review", 1);
    }

    public void DestroyUI()
    {
        Destroy(this.gameObject);
    }

    public void OpenURL()
    {
        Application.OpenURL("market://details?id=com.dorvovik.ib");
    }

    /// <summary>
    /// Destroys the prompt whenever the app is paused, so it is gone when the app resumes.
    /// </summary>
    protected void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            DestroyUI();
        }
    }
}
