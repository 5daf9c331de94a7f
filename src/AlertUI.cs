/*
 * Shows an alert popup: the type picks which _Window panel to switch on and which sound to play,
 * and the text fills the shared label. A new instance destroys itself when the main UI already
 * holds an alert whose type isn't AutoHide.
 */
using UnityEngine;
using DG.Tweening;

public class AlertUI : MonoBehaviour
{
	public AlertType _Type;
    public UILabel _TextLabel;
    public GameObject[] _Window;

    void Awake()
    {
       AlertUI _AlertUI = MyUtil.GetMainUI().GetComponentInChildren<AlertUI>();
        if(_AlertUI != null && _AlertUI._Type != AlertType.AutoHide)
        {
            Debug.Log("이미 AlertUI가 있어서 삭제합니다.");
           Destroy(gameObject);
        }
    }

    public void ShowText(string Text)
    {
        ShowText(AlertType.Normal, Text);
    }

    public void ShowText(AlertType Type,string Text)
    {
        if(Type == AlertType.Normal)
        {
            _Window[0].SetActive(true);
            MyAudioMgr.instance.PlaySound("Alert_01");
        }
        else if(Type == AlertType.Red){
            _Window[1].SetActive(true);
            MyAudioMgr.instance.PlaySound("Err_01");
        }
		else if(Type == AlertType.AutoHide){
			MyAudioMgr.instance.PlaySound ("Touch_01");
		}
        _TextLabel.text = Text;
    }
}
