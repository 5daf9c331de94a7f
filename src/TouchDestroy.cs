/*
 * On click, destroys the target or, when none is set, this object's parent; clicks during the
 * first 0.1 s are ignored.
 */
using UnityEngine;
using System.Collections;

public class TouchDestroy : MyClass {

    private bool _DestroyOn;

    public GameObject _Target;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        _DestroyOn = true;
    }

    void OnClick()
    {
        if (!_DestroyOn)
        {
            return;
        }

        if (_Target == null)
        {
            Destroy(_transform.parent.gameObject);
        }
        else
        {
            Destroy(_Target);
        }
    }
}
