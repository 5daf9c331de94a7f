/*
 * Fills two labels from the notice saved in PlayerPrefs on start, then sets the NewNotice flag to
 * 0.
 */
using UnityEngine;

public class NoticeUI : MonoBehaviour {
    public UILabel _DateLabel;
    public UILabel _NoticeTextLabel;

    void Start()
    {
        ShowText();

        PlayerPrefs.SetInt("NewNotice", 0);     
    }

    void ShowText()
    {
        _DateLabel.text = PlayerPrefs.GetString("Notice_Date");
        _NoticeTextLabel.text = PlayerPrefs.GetString("Notice_Text");
        // An empty date replaces the label with fallback text, even if notice text was stored.
        if(PlayerPrefs.GetString("Notice_Date")== string.Empty)
        {
            _NoticeTextLabel.text = "No Notice";
        }
    }
}
