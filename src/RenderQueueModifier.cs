/*
 * Each frame sets every child renderer's sorting order to -1 or 1, depending on the chosen type.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour {
    public enum RenderType
    {
        FRONT,
        BACK, 
    }

    public UIWidget m_target;
    public RenderType m_type;
    
    Renderer[] _renderers;
    int _sortingOrder = 0;

    void Start () {
        // Collected once at start, so renderers added later keep their own order.
        _renderers = GetComponentsInChildren<Renderer>();
    }
    
    void LateUpdate () {

        _sortingOrder = m_type == RenderType.BACK ? -1 : 1;

        foreach (Renderer r in _renderers)
        {
            r.sortingOrder = _sortingOrder;
        }
    }
}
