// Stand-in for NGUI's controls (UIButton, UIProgressBar, UISlider, UIPopupList, UIInput, UIDragDropItem, UICamera): values with their onChange/onClick delegates.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

public class UIButton : MonoBehaviour, IBlankOnLookup, IButton
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // What a click (UICamera's OnClick message) does: a disabled button ignores it.
    public void OnClick()
    {
        if (current != null || !enabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIProgressBar : MonoBehaviour, IBlankOnLookup, IDumpText
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float val = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (mValue == val) return;
            mValue = val;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    public string DumpText { get { return mValue.ToString("0.###", CultureInfo.InvariantCulture); } }
}

public class UISlider : UIProgressBar
{
}

public class UIPopupList : MonoBehaviour, IBlankOnLookup, IDumpText, ITextInput
{
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            UIPopupList old = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = old; }
        }
    }

    public string DumpText { get { return mSelected ?? ""; } }

    // The player picks an item of the list.
    public void TypeText(string text)
    {
        if (!items.Contains(text)) throw new System.InvalidOperationException("'" + text + "' is not an item of " + name + ".");
        value = text;
    }
}

// Text entry: its value is shown by the label on this object or under it; the host types through ITextInput.
public class UIInput : MonoBehaviour, IBlankOnLookup, IDumpText, ITextInput
{
    public static UIInput current;

    public UILabel label;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label != null) label.text = value;
            UIInput old = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = old; }
        }
    }

    public string DumpText { get { return mValue; } }

    public void TypeText(string text)
    {
        value = text;
    }
}

// Dragging as UICamera drives it: StartDragging, then StopDragging(surface) when the finger lifts.
public class UIDragDropItem : MonoBehaviour
{
    protected bool mDragging;

    public virtual void StartDragging()
    {
        if (mDragging) return;
        mDragging = true;
        OnDragDropStart();
    }

    public void StopDragging(GameObject surface)
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(surface);
    }

    // The item's collider is off while it is carried, so it does not catch its own drop.
    protected virtual void OnDragDropStart()
    {
        Collider col = GetComponent<Collider>();
        if (col != null) col.enabled = false;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        Collider col = GetComponent<Collider>();
        if (col != null) col.enabled = true;
        OnDragDropEnd();
    }

    protected virtual void OnDragDropEnd()
    {
        mDragging = false;
    }
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    // The camera of the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i] != null && list[i].enabled) return list[i].GetComponent<Camera>();
            }
            return null;
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
