using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Google2u;

/// <summary>
/// A monster or boss in battle. SetMobCode builds its stats from the Monster_DB row; on death it
/// leaves the monster list, drops coins and maybe an item, counts the kill quest and moves the
/// stage on (next wave, stage clear or boss clear).
/// </summary>
public class Monster : Unit
{
    [HideInInspector]
    public bool _AtkStop;
    [HideInInspector]
    public int _AtkCount;
    [HideInInspector]
    public List<float> _ATKTiming = new List<float>();
    [HideInInspector]
    public string _MobCode;

    private BossHpUI _BossHpUI;

    public override void Start()
    {
        base.Start();

        StartCoroutine("StartAutoAtk");
    }

    /// <summary>
    /// ATK, DEF and HP grow by _Inc_Stat[0], [1] and [2] per level above 1.
    /// </summary>
    public void SetMobCode(int Lv, string MobCode, MyCharType Type)
    {
        Monster_DbRow _Row = G2U._Monster_DB.GetRow(MobCode);

        _MobCode = MobCode;
        _Type = Type;

        _CharData = new CharData();
        _CharData._Level = Lv;
        _CharData._PassiveData._ATK = _Row._ATK + GetIncStat(_Row, 0, Lv);
        _CharData._PassiveData._DEF = _Row._DEF + GetIncStat(_Row, 1, Lv);
        _CharData._PassiveData._MaxHP = _Row._HP + GetIncStat(_Row, 2, Lv);
        _CharData._PassiveData._CRI = _Row._CRI;
        _CharData._PassiveData._ATKSpeed = _Row._ATKSpeed;
        _CharData._PassiveData._MoveSpeed = _Row._MoveSpeed;
        _CharData._HP = _CharData._PassiveData._MaxHP;

        _ATKTiming = new List<float>(_Row._ATKTiming);
    }

    int GetIncStat(Monster_DbRow Row, int Index, int Lv)
    {
        if (Row._Inc_Stat.Count <= Index)
            return 0;
        return Row._Inc_Stat[Index] * Mathf.Max(Lv - 1, 0);
    }

    public void ShowInfoUI(string Type)
    {
        string _Name = MyUtil.GetMonsterNameWithMobCode(_MobCode);

        if (Type.Equals("Boss"))
        {
            _BossHpUI = SimpleScript.MakeObjectWithParent("UI/MainScene/BossHpUI", MainUIMgr.Singleton._MainUI).GetComponent<BossHpUI>();
            _BossHpUI.SetBossHpUI(this, _Name);
            _BossHpUI.ReloadHp();
        }
        else
        {
            MakeCharHpWithName("Hp_Red", _Name, "UI/Char_Info", false);
        }
    }

    public Transform ShowBodyEffectWithGameObject(string Path)
    {
        return ShowBodyEffectWithGameObject(Path, false);
    }

    public void Hold()
    {
        _Go = false;
        _AtkStop = true;
    }

    public void StartSafeMode(float Duration)
    {
        StopCoroutine("SafeMode");
        StartCoroutine("SafeMode", Duration);
    }

    IEnumerator SafeMode(float Duration)
    {
        SetSafeMode(true);
        yield return new WaitForSeconds(Duration);
        SetSafeMode(false);
    }

    /// <summary>
    /// Started by name from BossAction. The skill prefab is made at the boss, facing its target,
    /// and its hits count as the boss's, times the skill's damage multiplier.
    /// </summary>
    IEnumerator StartBossSkill(MyBossSkillData Data)
    {
        if (_Target == null || _IsDie)
            yield break;

        // A new attack id, so a target the last swing hit is hit by the skill too.
        ChangeUnitID();
        GameObject _Skill = SimpleScript.MakeObjectWithParent("Skill/BossSkill/" + Data._SkillCode, _transform.position);
        _Skill.transform.LookAt(_Target._transform);

        Hit[] _HitList = _Skill.GetComponentsInChildren<Hit>();
        for (int i = 0; i < _HitList.Length; i++)
        {
            _HitList[i].SetMyUnit(this);
            _HitList[i].SetMultyDamage(Data._MultyDamage);
        }
    }

    /// <summary>
    /// Melee monsters swing their hit object as heroes do; monsters with a Gun child shoot from
    /// there instead.
    /// </summary>
    IEnumerator StartAutoAtk()
    {
        if (_HitObj == null)
            yield break;

        GameObject _HitGameObj = _HitObj.gameObject;

        yield return new WaitForSeconds(Random.Range(0.0f, 0.5f));

        while (!_IsDie)
        {
            if (_AtkStop)
            {
                _HitGameObj.SetActive(false);
                yield return null;
                continue;
            }

            ChangeUnitID();
            _HitGameObj.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            _HitGameObj.SetActive(false);

            float _AtkDelay = 1 / _CharData._PassiveData._ATKSpeed;
            yield return new WaitForSeconds(_AtkDelay);
        }
    }

    public override void SetDamage(AttackerData AD)
    {
        if (_IsDie)
            return;

        base.SetDamage(AD);

        if (_BossHpUI != null)
            _BossHpUI.ReloadHp();

        if (_IsDie)
            MonsterDie();
    }

    /// <summary>
    /// The boss ends the stage with BossClear; any other kill checks for the next wave, unless
    /// the boss is already down. The body is hidden at scale zero rather than destroyed, because
    /// the boss clear camera still moves to it and a double hit may still arrive.
    /// </summary>
    void MonsterDie()
    {
        _Go = false;
        _AtkStop = true;

        if (_CharInfoUI != null)
            _CharInfoUI.Hide();
        if (_BossHpUI != null)
            Destroy(_BossHpUI.gameObject);

        Monster_DbRow _Row = G2U._Monster_DB.GetRow(_MobCode);
        MyUtil.CheckQuestCode(MyQuestCode.Kill, _Row._PrefabName);

        ShowBodyEffectWithGameObject("Unit/MonsterDie_01", true);
        DropReward(_Row);

        MainSceneMgr.Singleton._MonsterList.Remove(_transform);
        MainUIMgr.Singleton.ReloadMonsterCount();

        if (_Type == MyCharType.Boss)
            MainSceneMgr.Singleton.BossClear();
        else if (!MainSceneMgr.Singleton._BossClear)
            MainSceneMgr.Singleton.CheckNextWave();

        _transform.localScale = Vector3.zero;
    }

    void DropReward(Monster_DbRow Row)
    {
        int _CoinCount = 6;
        if (_Type == MyCharType.Boss)
            _CoinCount = 15;

        CoinMaker _CoinMaker = SimpleScript.MakeObjectWithParent("Item/CoinMaker", _transform.position).GetComponent<CoinMaker>();
        _CoinMaker.SetCoinMaker(Row._Reward_Coin, _CoinCount);

        StageData _StageData = MainSceneMgr._StageData;
        if (_StageData._DropItemList.Count > 0 && SimpleScript.CheckProbability((int)_StageData._DropItemProbability))
        {
            SimpleScript.MakeObjectWithParent("Item/StageItem", _transform.position);
        }
    }
}
