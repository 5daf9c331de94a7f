/*
 * Deactivates its own game object _Time seconds after every enable, restarting the countdown each
 * time.
 */
using System.Collections;

public class AutoHide : MyClass
{
    public float _Time;

    void OnEnable()
    {
        StopCoroutine("HideStart");
        StartCoroutine("HideStart");
    }

    IEnumerator HideStart()
    {
        yield return new UnityEngine.WaitForSeconds(_Time);
        _gameObject.SetActive(false);
    }
}
