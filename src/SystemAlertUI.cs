using UnityEngine;

public class SystemAlertUI : MonoBehaviour
{
    public UILabel _Title;
    public UILabel _Text;

    public delegate void SystemAlertEventHandler();

    /// <summary>
    /// These handlers are static and shared by every alert, so callers subscribe again for each
    /// alert.
    /// </summary>
    public static event SystemAlertEventHandler DoneMethod;
    public static event SystemAlertEventHandler CancleMethod;

    public void SetSystemAlert(string Title, string Text)
    {
        _Title.text = Title;
        _Text.text = Text;
    }

    public void TouchDone()
    {
        if(DoneMethod != null)
        {
            DoneMethod();
        }

        // Handlers run before the alert is destroyed.
        Destroy(gameObject);
    }

    public void TouchCancle()
    {
        if(CancleMethod != null)
        {
            CancleMethod();
        }

        Destroy(gameObject);
    }

    protected void OnDestroy()
    {
        // Destroying any alert clears all handlers, including ones added for a newer alert.
        DoneMethod = null;
        CancleMethod = null;
    }
}
