/*
 * Trigger volume of a Gimmick that deals the gimmick's damage to player units it touches. The
 * owning Gimmick must call SetGimmick before any hit, since the damage and one-shot flag are read
 * from it. After a hit it either hides the gimmick's body or briefly turns off its own colliders,
 * so the same contact does not land again at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GimmickHit : MyClass 
{
    BoxCollider _BC;
    SphereCollider _SC;

    public float _ShakePower;

    Gimmick _Gimmick;

    protected void Awake()
    {
        _BC = _transform.GetComponent<BoxCollider>();
        _SC = _transform.GetComponent<SphereCollider>();
    }

    public void SetGimmick(Gimmick sender)
    {
        _Gimmick = sender;
    }

    protected void OnEnable()
    {
        SetCollider(true);
    }

    void OnTriggerEnter(Collider sender)
    {
        if (sender.CompareTag("Character"))
        {
            BodyCollider _BodyCollider = sender.GetComponent<BodyCollider>();

            if (_BodyCollider == null)
            {
                return;
            }

            Unit Defender = _BodyCollider.GetUnitComponent();

            // Only units typed as Player take damage, and all other characters are ignored.
            if (Defender._Type != MyCharType.Player)
            {
                return;
            }
            else 
            {
                AttackerData _Attacker = new AttackerData();
                _Attacker.Critical = false;
                _Attacker._isBullet = false;
                _Attacker.Damage = _Gimmick._Damage;
                // No attacking unit is set, so the trigger's own position is passed as the source
                // of the hit.
                _Attacker.AtkerUnit = null;
                _Attacker.AtkerPosition = _transform.position;

                Defender.SetDamage(_Attacker); //여기서 몬스터의 기절상태 세팅까지 한다.

                if (_Gimmick._isOneShot)
                {
                    _Gimmick.HideBody();
                }
                else
                {
                    // Stopping the coroutine first keeps only one reload running.
                    StopCoroutine("ReloadColider");
                    StartCoroutine("ReloadColider");
                }

                if (_ShakePower > 0.0f)
                {
                    ShakeCamera._myShakeCam.StartShake(_ShakePower);
                }
            }
        }
    }

    IEnumerator ReloadColider()
    {
        SetCollider(false);

        yield return new WaitForSeconds(0.15f);
        SetCollider(true);
    }

    void SetCollider(bool sender)
    {
        // Either collider may be absent, so each one is toggled only if it was found.
        if (_BC != null)
        {
            _BC.enabled = sender;
        }

        if (_SC != null)
        {
            _SC.enabled = sender;
        }
    }
}
