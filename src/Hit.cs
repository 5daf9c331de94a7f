/*
 * Deals melee damage when its trigger enters another character. Damage comes from the attacker's
 * and target's data, is scaled by _MultyDamage, is replaced by the critical value if that is
 * larger, and is sent through SetDamage. A passive may add an extra hit through the target's
 * SetDoubleDamage coroutine. The hit object disables itself one frame after each hit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Hit : MyClass
{
    public Unit _MyUnit;

    Transform _Parent;

    void Awake()
    {
        // A unit assigned in the Inspector or through SetMyUnit is kept. Otherwise the nearest
        // Unit up the hierarchy is used.
        if (_MyUnit == null)
        {
            _MyUnit = GetComponentInParent<Unit>();
            if (_MyUnit != null)
            {
                _Parent = _MyUnit._transform;
            }
        }
    }

    [HideInInspector]
    public ObscuredFloat _MultyDamage = 1;

    public void SetMyUnit(Unit MyUnit)
    {
        _MyUnit = MyUnit;
        _Parent = _MyUnit.transform;
    }
    public void SetMultyDamage(float Multy)
    {
        _MultyDamage = Multy;
    }

    void OnTriggerEnter(Collider sender)
    {
        if (sender.transform.Equals(_Parent))
            return;

        if (sender.CompareTag("Character"))
        {
            BodyCollider _Collider = sender.GetComponent<BodyCollider>();
            if (_Collider == null)
                return;

            Unit _Component = _Collider.GetUnitComponent();

            if (!MyUtil.CheckHitTarget(_Component, _MyUnit))
                return;

            // The check is keyed by the attacker's current unit ID, which Hero changes on every
            // swing.
            if (!_Component.CheckDamageID(_MyUnit._UnitID))
                return;

            int Damage = MyUtil.GetDamage(_MyUnit._CharData, _Component._CharData, _Component._Type);
            // For example, a base of 40 with a multiplier of 1.5 gives 60.
            Damage = SimpleScript.ConvertInt(Damage * _MultyDamage);

            int CriticalDmg = MyUtil.GetCriticalDamage(_MyUnit._CharData, Damage);

            AttackerData _AttackerData = new AttackerData();

            _AttackerData.Critical = false;
            _AttackerData._isBullet = false;
            _AttackerData.Damage = Damage;
            _AttackerData.AtkerUnit = _MyUnit;
            _AttackerData.AtkerPosition = _MyUnit._transform.position;

            // The critical value replaces the damage only when it is strictly greater.
            if (Damage < CriticalDmg)
            {
                _AttackerData.Damage = CriticalDmg;
                _AttackerData.Critical = true;
            }

            if (_MyUnit._Type == MyCharType.Hero ||
                _Component._Type == MyCharType.Hero)
            {
                _AttackerData.Critical = false;
                // Only the data sent to the target is overwritten. The local Damage keeps its
                // value, so the extra hit below is still computed from it.
                _AttackerData.Damage = -1;
            }

            _Component.SetDamage(_AttackerData);

            if ((int)_MyUnit._CharData._PassiveData._DoubleDamage > 0 &&
                SimpleScript.CheckProbability(MyUtil.GetConfigDB()._DoubleDamageProbability))
            {
                // _DoubleDamage is a percentage of the non-critical damage. A damage of 60 at 25
                // gives 15, and the result is never below 1.
                int DoubleDamage = SimpleScript.ConvertInt(Damage * ((float)_MyUnit._CharData._PassiveData._DoubleDamage * 0.01f));
                DoubleDamage = Math.Max(DoubleDamage, 1);

                AttackerData DoubleAttackerData = new AttackerData();

                DoubleAttackerData.Critical = false;
                DoubleAttackerData._isBullet = false;
                DoubleAttackerData.Damage = DoubleDamage;
                DoubleAttackerData.AtkerUnit = _MyUnit;
                DoubleAttackerData.AtkerPosition = _MyUnit._transform.position;

                _Component.StartCoroutine("SetDoubleDamage", DoubleAttackerData);

                if (_MyUnit._Type == MyCharType.Player)
                {
                    ((Player)_MyUnit).StartShout();
                }
            }
            
            StartCoroutine("AutoHide");
        }

    }

    IEnumerator AutoHide()
    {
        yield return null;
        // The object is disabled a frame after the hit rather than inside the trigger callback.
        _gameObject.SetActive(false);
    }
}
