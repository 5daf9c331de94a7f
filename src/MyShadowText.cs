/*
 * Gives a label a drop shadow by cloning its own object as a child. The clone is drawn one depth
 * lower, recolored to _TextColor and offset to _ShadowPos.
 */
using UnityEngine;

public class MyShadowText : MonoBehaviour
{
    public Vector3 _ShadowPos;
    public UnityEngine.Color _TextColor = UnityEngine.Color.black;

    // Use this for initialization
    void Start()
    {
        GameObject _ShadowObj = Instantiate(gameObject, transform) as GameObject;
        // The clone inherits the parent's scale, so its local scale is reset.
        _ShadowObj.transform.localScale = Vector3.one;
        // Disabled at once, so the clone's Start never runs and it makes no shadow of its own.
        _ShadowObj.GetComponent<MyShadowText>().enabled = false;
        UILabel _Label = _ShadowObj.GetComponent<UILabel>();
        _Label.depth = _Label.depth - 1;
        _Label.color = _TextColor;
        _ShadowObj.transform.localPosition = _ShadowPos;
    }
}
