/*
 * Fires pooled projectiles on behalf of the parent Monster. OnTriggerStay locks onto the first
 * valid character in range and keeps it until OnTriggerExit fires for that same transform. The
 * StartAutoAtk coroutine, started once from Start, polls that target every frame and, when one is
 * set, aims, fires and waits. An optional "count,pause" pair turns steady fire into bursts,
 * counting shots in the Monster's _AtkCount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Gun : MyClass
{
    public ObscuredString _CustomATKTiming;
    public ObscuredFloat _CustomATKSpeed;

    [HeaderAttribute("커스텀 데미지 ex: 2 = 2배, 0.5 = 0.5배")]
    public float _CustomDamagePerATK;

    Transform _Target;
    Unit _TargetUnit;

    Transform _Parent;
    public GameObject _Weapon;
    public Transform _ArrowObj;

    Monster _MyUnit;

    void Awake()
    {
        _MyUnit = GetComponentInParent<Monster>();
        // OnTriggerStay uses _Parent to skip the owner's own collider.
        _Parent = _MyUnit.transform;
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine("StartAutoAtk");
        _CustomDamagePerATK = Math.Max(_CustomDamagePerATK, 1);
    }

    IEnumerator StartAutoAtk()
    {
        // The delay is seconds per shot, so an _ATKSpeed of 2 gives 0.5 s. A positive
        // _CustomATKSpeed replaces it.
        ObscuredFloat _ATKDelay = 1 / _MyUnit._CharData._PassiveData._ATKSpeed;

        if (_CustomATKSpeed > 0)
        {
            _ATKDelay = 1 / _CustomATKSpeed;
        }

        ObscuredFloat _ATKTiming_A = 0;
        ObscuredFloat _ATKTiming_B = 0;

        // The custom string takes priority over the unit's list, and the list is used only when it
        // has at least two entries. With neither, A stays 0 and bursts are off. The string is
        // parsed with the invariant culture, so "3,1.5" gives A = 3 and B = 1.5.
        if (!_CustomATKTiming.Equals(String.Empty) || _MyUnit._ATKTiming.Count > 1)
        {
            if (!_CustomATKTiming.Equals(String.Empty))
            {
                _ATKTiming_A = float.Parse(_CustomATKTiming.ToString().Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
                _ATKTiming_B = float.Parse(_CustomATKTiming.ToString().Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                _ATKTiming_A = _MyUnit._ATKTiming[0];
                _ATKTiming_B = _MyUnit._ATKTiming[1];
            }
        }

        while (true)
        {
            if (_Target == null || _MyUnit._AtkStop)
            {
                yield return null;
                continue;
            }

            // _TargetUnit is set and cleared together with _Target, so it is non-null here.
            if (_TargetUnit._SafeMode)
            {
                yield return null;
                continue;
            }

            if (_Weapon != null)
            {
                // Switching the weapon off and on makes it run its enable handling again for each
                // shot.
                _Weapon.SetActive(false);
                _Weapon.SetActive(true);
            }
           
            LookAtTarget();

            if (_ATKTiming_A != 0)
            {
                _MyUnit._AtkCount += 1;
                // With A = 3, counts 1 to 3 fire. Count 4 resets to 0 and waits B seconds instead
                // of shooting, giving three shots and then a pause.
                if (_MyUnit._AtkCount > SimpleScript.ConvertInt(_ATKTiming_A))
                {
                    _MyUnit._AtkCount = 0;
                    yield return new WaitForSeconds(_ATKTiming_B);
                    continue;
                }
            }

            ShotArrow();
            _MyUnit.PlayAttackSound();
            _MyUnit.ChangeUnitID();
            yield return new WaitForSeconds(_ATKDelay);
        }
    }

    void ShotArrow()
    {
        Transform ArrowTransform = MainSceneMgr.Singleton._Pool.Spawn(_ArrowObj);

        Arrow _Arrow = ArrowTransform.GetComponent<Arrow>();
        // The gun's own transform, just aimed by LookAtTarget, is passed as the arrow's origin.
        _Arrow.SetArrow(_transform, _MyUnit, _Target);
        _Arrow.SetCustomDamagePerATK(_CustomDamagePerATK);
    }

    void LookAtTarget()
    {
        if (_Target == null)
        {
            _transform.localEulerAngles = Vector3.zero;
            return;
        }
        _transform.LookAt(_Target);
    }

    void OnTriggerStay(Collider sender)
    {
        // Once a target is locked it is kept, even if another character enters.
        if (_Target != null)
            return;
        
        if (!sender.transform.Equals(_Parent) && sender.CompareTag("Character"))
        {
            BodyCollider _Collider = sender.GetComponent<BodyCollider>();
            if (_Collider == null)
                return;

            Unit _Component = _Collider.GetUnitComponent();

            if (!MyUtil.CheckHitTarget(_Component, _MyUnit))
                return;

            if (_Component._SafeMode)
                return;

            _Target = sender.transform;
            // The target is also written to the Monster's _Target, and OnTriggerExit leaves that
            // field untouched.
            _MyUnit._Target = _Component;
            _TargetUnit = _Component;
        }
    }

    void OnTriggerExit(Collider sender)
    {
        if (_Target == sender.transform)
        {
            _Target = null;
            _TargetUnit = null;
        }
    }
}
