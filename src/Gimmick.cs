/*
 * A pooled hazard that damages the player through its GimmickHit child, which it links to itself
 * in Start. Its damage is a fraction of the player's maximum HP, fixed once in Start. Each enable
 * resets the body and effect and restarts an optional self-despawn timer. Die returns the object
 * to the scene pool, and with _StageClearHide it is also hooked to the scene's destroy event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Gimmick : MyClass
{
    [Header("데미지를 입히면 자동으로 사라진다.")]
    public bool _isOneShot;
    [Header("스테이지를 클리어 하면 자동으로 사라진다.")]
    public bool _StageClearHide;
    [Header("데미지, ex 0.5 = 체력의 50%의 피해를 준다")]
    public ObscuredFloat _DamagePerHP;

    [HideInInspector]
    public ObscuredInt _Damage;

    GameObject _Body;
    bool _isDie;

    public GimmickHit _GimmickHit;
    Transform _GimmickHitObj;

    public Vector3 _RandomPosition;

    public float _AutoDieCount;

    GameObject _Effect;
	
    protected void Awake()
    {
        _Body = _transform.FindChild("Body").gameObject;
        _Effect = _transform.FindChild("Effect").gameObject;

        if (_StageClearHide)
        {
            MainSceneMgr.MyDestroyObject += Die;
        }
    }

	void Start ()
    {
        SetGimmickHit();
        SetDamage();

	}

    void SetGimmickHit()
    {
        _GimmickHit.SetGimmick(this);
        _GimmickHitObj = _GimmickHit._transform;
    }

    void SetDamage()
    {
        Player _Player = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
        float Ratio = _DamagePerHP;
        // Max HP is truncated to int before scaling; with 250 HP and a ratio of 0.5 this gives
        // 125.
        _Damage = (int)((int)_Player._CharData._PassiveData._MaxHP * Ratio);
    }

    protected void OnEnable()
    {
        _isDie = false;
        _Body.SetActive(true);
        _Effect.SetActive(false);

        StartCoroutine("AutoDie");
    }

    public void SetRandomPos()
    {
        Vector3 _Pos = _transform.position;

        // Each axis is replaced, not offset, so the new position falls in a box centred on the
        // world origin with half-sizes from _RandomPosition.
        _Pos.x = Random.Range(-_RandomPosition.x, _RandomPosition.x);
        _Pos.y = Random.Range(-_RandomPosition.y, _RandomPosition.y);
        _Pos.z = Random.Range(-_RandomPosition.z, _RandomPosition.z);

        _transform.position = _Pos;
    }

    public void HideBody()
    {
        _Body.SetActive(false);

        _Effect.transform.position = _GimmickHitObj.position;
        _Effect.SetActive(true);
    }

    IEnumerator AutoDie()
    {
        // A zero or negative count turns off automatic despawning.
        if (_AutoDieCount <= 0.0f)
            yield break;

        yield return new WaitForSeconds(_AutoDieCount);
        Die();
    }

    void Die()
    {
        // This guards against despawning twice when the timer and the stage-clear event both call
        // Die.
        if (_isDie)
            return;

        _isDie = true;

        MainSceneMgr.Singleton._Pool.Despawn(transform);
    }
}
