/*
 * Builds a melee Hero. Start randomizes attack and move speed, equips a random weapon and shield,
 * and starts StartAutoAtk, which pulses the _HitObj collider once per swing. Hold and
 * SetJustSprite both set _AtkStop, which parks that loop with the hit object off, and both clear
 * _Go.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero : Unit
{
    [HideInInspector]
    public bool _AtkStop;

    public GameObject _WeaponObj;
    public GameObject _ShieldObj;
    string _Name;

    public bool _Leader;
    public GameObject _HeroSight;
    public SpriteRenderer _HeroSprite;
   
    public override void Awake()
    {
        base.Awake();
        _HeroSight = transform.FindChild("HeroSight").gameObject;
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        // Attacks run 1 to 3 per second. Move speed is set before SetRigidBodyData scales it, so
        // it ends up 0.25 to 0.4.
        _CharData._PassiveData._ATKSpeed = UnityEngine.Random.Range(1.0f, 3.0f);
        _CharData._PassiveData._MoveSpeed = UnityEngine.Random.Range(2.5f, 4.0f);
        
        StartCoroutine("StartAutoAtk");
        SetRigidBodyData();
        SetRandomWeapon();
        SetRandomShield();

        if (!_JustSprite)
            MakeCharHpWithName("Hp_Red", _Name, "UI/Char_Info_Hero", false);
    }

    public void Hold()
    {
        _Go = false;
        _AtkStop = true;
    }

    public void SetRandomWeapon()
    {
        int MaxCount = UserMgr._AllWeaponList.Count;
        // Integer Random.Range excludes its upper bound. With 12 weapons the number is 1 to 12,
        // giving a code such as "Weapon_000007".
        string WeaponCode = "Weapon_" + (UnityEngine.Random.Range(0, MaxCount) + 1).ToString("000000");
             
        GameObject Obj = SimpleScript.MakeObjectWithParent("Item/Weapon/" + WeaponCode, _WeaponObj);
        NGUITools.SetChildLayer(Obj.transform, 10);
        // Hands this hero to the spawned weapon's hit trigger.
        Obj.GetComponent<Weapon>().SetHitTrigger(this);
    }

    public void SetRandomShield()
    {
        int MaxCount = UserMgr._AllShieldList.Count;
        string ShieldCode = "Shield_" + (UnityEngine.Random.Range(0, MaxCount) + 1).ToString("000000");

        NGUITools.SetChildLayer(SimpleScript.MakeObjectWithParent("Item/Shield/" + ShieldCode, _ShieldObj).transform, 10);
    }

    public void SetHeroSprtie(string SpriteName)
    {
        Texture2D HeroTexture = Resources.Load("Character/Hero/" + SpriteName) as Texture2D;
        _HeroSprite.sprite = HeroTexture.ToSprite();
    }
    public void SetName(string Name)
    {
        _Name = Name;
    }

    public void SetRigidBodyData()
    {
        // Both values are scaled on every call, so a second call shrinks them again.
        GetComponent<Rigidbody>().mass *= 0.1f;
        _CharData._PassiveData._MoveSpeed *= 0.1f;
    }

    public void HideEquipItem()
    {
        if (_WeaponObj != null)
            _WeaponObj.transform.localScale = Vector3.zero;
        if (_ShieldObj != null)
            _ShieldObj.transform.localScale = Vector3.zero;
    }

    public override void SetJustSprite()
    {
        _JustSprite = true;
        _transform.FindChild("Body").GetComponent<AutoAngle>().enabled = false;
        Transform TalkTrans = _transform.FindChild("Talk");
        if (TalkTrans != null)
            TalkTrans.gameObject.SetActive(false);
        _Collider.gameObject.SetActive(false);

        Transform AITrans = _transform.FindChild("AI");
        if (AITrans != null)
            AITrans.gameObject.SetActive(false);
        _AtkStop = true;
        _Go = false;
    }

    IEnumerator StartAutoAtk()
    {
        if (_HitObj == null)
            yield break;

        GameObject _HitGameObj = _HitObj.gameObject;

        // A random start offset of up to 0.5 s keeps heroes from swinging in step.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 0.5f));

        while (true)
        {
            if (_AtkStop)
            {
                _HitGameObj.SetActive(false);
                yield return null;
                continue;
            }

            // A new unit ID each swing gives Hit a fresh ID to pass to CheckDamageID.
            ChangeUnitID();
            _WeaponObj.SetActive(false);
            _WeaponObj.SetActive(true);
            // One frame passes between restarting the weapon and enabling the hit object. The hit
            // object then stays on for 0.1 s.
            yield return null;

            _HitGameObj.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            _HitGameObj.SetActive(false);

            // One cycle takes about one frame plus 0.1 s plus 1 / _ATKSpeed, for example 0.6 s at
            // speed 2. The speed is reread on every cycle.
            yield return new WaitForSeconds(1 / _CharData._PassiveData._ATKSpeed);
        }
    }
}
