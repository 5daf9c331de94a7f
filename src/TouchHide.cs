/*
 * On click, deactivates the target or, when none is set, this object; clicks during the first half
 * second are ignored.
 */
using UnityEngine;
using System.Collections;

public class TouchHide : MyClass {

    private bool _HideOn;

    public GameObject _Target;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        _HideOn = true;
    }

    void OnClick()
    {
        if(!_HideOn)
        {
            return;
        }

        if(_Target != null)
        {
            _Target.SetActive(false);
        }
        else
        {
            _gameObject.SetActive(false);
        }
    }
}
