// Stand-in for NGUI's layout (UIGrid, UITable, UIScrollView, UICenterOnChild): grids and tables place their active children in sibling order, in one line.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UIGrid : MonoBehaviour, IBlankOnLookup
{
    void Start()
    {
        Reposition();
    }

    // The active children in one line of cells 200 wide, in sibling order.
    public virtual void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
        }
    }
}

// The active children in one row; a child's width is its widget's width.
public class UITable : MonoBehaviour, IBlankOnLookup
{
    void Start()
    {
        Reposition();
    }

    public virtual void Reposition()
    {
        float px = 0f;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            UIWidget w = t.GetComponent<UIRect>() as UIWidget;
            t.localPosition = new Vector3(px, 0f, t.localPosition.z);
            px += w != null ? w.width : 0f;
        }
    }
}

// No clipping or dragging here: the view is always at its start.
public class UIScrollView : MonoBehaviour, IBlankOnLookup
{
    public void ResetPosition() { }
}

public class UICenterOnChild : MonoBehaviour, IBlankOnLookup
{
    public void CenterOn(Transform target) { }
}
