// Stand-in for NGUI's layout (UIGrid, UITable, UIScrollView, UICenterOnChild): grids and tables place their active children in sibling order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UIGrid : UIWidgetContainer, IBlankOnLookup
{
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Cell i goes to column x, row y of the lines maxPerLine long (0: one line); y grows downwards.
    public virtual void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
        }
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0;
        int y = 0;
        foreach (Transform t in children)
        {
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// Rows top-down (columns per row, 0: one row); a child's size is its widget's size.
public class UITable : UIWidgetContainer, IBlankOnLookup
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    void Start()
    {
        Reposition();
    }

    public virtual void Reposition()
    {
        float px = 0f;
        float py = 0f;
        float rowHeight = 0f;
        int col = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            UIRect rect = t.GetComponent<UIRect>();
            UIWidget w = rect as UIWidget;
            float width = w != null ? w.width : 0f;
            float height = w != null ? w.height : 0f;
            t.localPosition = new Vector3(px + padding.x, py - padding.y, t.localPosition.z);
            px += width + padding.x * 2f;
            if (height + padding.y * 2f > rowHeight) rowHeight = height + padding.y * 2f;
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                px = 0f;
                py -= rowHeight;
                rowHeight = 0f;
            }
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
