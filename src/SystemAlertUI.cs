/*
 * Shows an alert with a title and message whose Done and Cancel buttons run the static handlers
 * that callers subscribed beforehand. Each touch copies its handler, clears both events so none
 * carries over to the next alert, then invokes the copy and destroys the alert.
 */
using UnityEngine;

public class SystemAlertUI : MonoBehaviour
{
    public UILabel _Title;
    public UILabel _Text;

    public delegate void SystemAlertEventHandler();

    public static event SystemAlertEventHandler DoneMethod;
    public static event SystemAlertEventHandler CancleMethod;

    private bool _HandlersCleared;

    public void SetSystemAlert(string Title, string Text)
    {
        _Title.text = Title;
        _Text.text = Text;
    }

    public void TouchDone()
    {
        // Copied first because ClearHandlers nulls the event before it runs.
        SystemAlertEventHandler _Done = DoneMethod;
        ClearHandlers();
        if(_Done != null)
        {
            _Done();
        }

        Destroy(gameObject);
    }

    public void TouchCancle()
    {
        SystemAlertEventHandler _Cancle = CancleMethod;
        ClearHandlers();
        if(_Cancle != null)
        {
            _Cancle();
        }

        Destroy(gameObject);
    }

    protected void OnDestroy()
    {
        // A touched alert cleared the handlers before running them; otherwise clear them here.
        if(!_HandlersCleared)
        {
            ClearHandlers();
        }
    }

    void ClearHandlers()
    {
        DoneMethod = null;
        CancleMethod = null;
        _HandlersCleared = true;
    }
}
