/*
 * Tosses an item each time it is enabled. It gets a push of 200 to 500 force in a random
 * direction, and the _JumpObj child hops. During the jump the collider is solid and raised. After
 * _JumpTime the collider becomes a trigger at the centre, the position tween is re-enabled and
 * _JumpDone is set.
 */
using UnityEngine;
using System.Collections;

public class JumpMoveItem : MyClass
{
    public bool _JumpDone;
    public Transform _JumpObj;
    public TweenPosition _TP;
    public SphereCollider _SC;

    float _JumpTime = 0.0f;

    public Rigidbody _Rigidbody;

    protected void OnEnable()
    {
        SetPush(UnityEngine.Random.Range(200, 500));

    }


    void LateUpdate()
    {
        CheckSpeed();
    }

    void CheckSpeed()
    {
        // Speed at or above 15 is halved in each LateUpdate, so 20 becomes 10.
        if (_Rigidbody.velocity.magnitude >= 15)
        {
            _Rigidbody.velocity *= 0.5f;
        }
    }

    public void SetPush(float PushPower)
    {
        _transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);

        _Rigidbody.AddForce(_transform.forward * PushPower);

        _SC.isTrigger = false;
        _SC.center = new Vector3(0, 10.0f, 0);
        _JumpDone = false;
        // StopMove and SetTrigger both wait this same time, while JumpAni draws its own.
        _JumpTime = UnityEngine.Random.Range(0.5f, 0.7f);

        StartCoroutine("JumpAni");
        StartCoroutine("SetTrigger");
        StartCoroutine("StopMove");
    }

    IEnumerator StopMove()
    {
        yield return new WaitForSeconds(_JumpTime);
        _Rigidbody.velocity = Vector3.zero;
        _SC.isTrigger = true;
        _SC.center = new Vector3(0, 0, 0);
    }

    IEnumerator JumpAni()
    {
        float _ArcTime = UnityEngine.Random.Range(0.5f, 0.7f); ;
        // The child rises to local z 1 over half the arc and returns to 0 over the other half, for
        // example 0.3 s each for an arc of 0.6.
        iTween.MoveTo(_JumpObj.gameObject, iTween.Hash("z", 1, "time", (_ArcTime / 2), "islocal", true, "movetopath", false, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(_ArcTime / 2);

        iTween.MoveTo(_JumpObj.gameObject, iTween.Hash("z", 0, "time", (_ArcTime / 2), "islocal", true, "movetopath", false, "easeType", iTween.EaseType.linear));
    }

    IEnumerator SetTrigger()
    {
        // The tween is reset and held off for the duration of the jump.
        _TP.ResetToBeginning();
        _TP.enabled = false;

        _SC.enabled = true;
        yield return new WaitForSeconds(_JumpTime);
        if (_TP != null)
            _TP.enabled = true;
        _JumpDone = true;
    }

}
