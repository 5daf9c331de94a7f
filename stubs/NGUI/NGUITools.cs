// Stand-in for NGUI's NGUITools: the helpers the game calls (DestroyChildren, SetChildLayer).
using UnityEngine;

public static class NGUITools
{
    // Children are taken off the parent at once (so a Reposition in the same frame skips them)
    // and destroyed at the end of the frame.
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
