/*
 * Drives an ally character: it builds weapon and shield models from equipped item data, runs an
 * endless auto-attack loop that pulses a hit box, and handles damage and death according to the
 * stage mode. Awake caches scales and the weapon animator; Start equips items and then launches
 * the attack loop, which pauses while _SafeMode or _AtkStop is set. Manual attacks go through
 * StartAttack, whose two coroutines share the _WaitATK flag and the _WaitATKTime counter, and the
 * auto loop also reads that counter as its hit window. Death picks one of three coroutines from
 * the stage mode and from whether a MyController is attached. PlayerWeaponAni plays a random clip
 * from a list on its own Animator.
 */
using UnityEngine;
using System.Collections;
using Google2u;

/// <summary>
/// 아군 캐릭터 클래스
/// 플레이어 클래스는 컨트롤러(입력 컴포넌트)가 있다.
/// 적군 캐릭터의 경우 인공지능(AI) 컴포넌트가 있다.
/// </summary>

public class Player : Unit
{
    /// <summary>
    /// Scale captured in Awake so UnHideEquipItem can restore the weapon after HideEquipItem
    /// shrinks it to zero.
    /// </summary>
    private Vector3 _WeaponScale;

    public GameObject _WeaponObj;

    private Animator _WeaponAnimator;

    private Vector3 _ShieldScale;

    public GameObject _ShieldObj;

    [HideInInspector]
    public bool _AtkStop;

    /// <summary>
    /// True when a MyController is attached. It is set in Start and decides the damage screen
    /// effects and the death path.
    /// </summary>
    private bool _MyChar;

    [Header("캐릭터의 가방을 설정해준다.")]
    public GameObject _BackPackObj;

    private GameObject _ShoutObj;

    bool _WaitATK;  // 기다리는 중
    /// <summary>
    /// Seconds counted by WaitAttackTime since the last manual attack. StartAutoAtk also keeps its
    /// hit box open this long, so it doubles as the auto-attack hit window.
    /// </summary>
    public float _WaitATKTime;  // 기다리는 중인 시간

    [HideInInspector]
    public float _ATKSpeed;

    public bool _SkillOn;

    /// <summary>
    /// Set as soon as any weapon model is created; ShowEquipItem adds the default weapon only while
    /// this is still false.
    /// </summary>
    bool _EquipWeapon;

    public override void Awake()
    {
        base.Awake();

        // The Shout child is optional; without it _ShoutObj stays null.
        if (_transform.FindChild("Shout") != null)
        {
            _ShoutObj = _transform.FindChild("Shout").gameObject;
        }

        if (_WeaponObj != null)
        {
            _WeaponScale = _WeaponObj.transform.localScale;
            // The weapon animator stays disabled until ShowEquipItem has attached a weapon model
            // and enables it at its end; _WeaponObj must carry an Animator or this line throws.
            _WeaponAnimator = _WeaponObj.GetComponent<Animator>();
            _WeaponAnimator.enabled = false;
        }

        if (_ShieldObj != null)
            _ShieldScale = _ShieldObj.transform.localScale;
    }

    public void SetAI()
    {
        // Creates the AI prefab as a child of this character and binds it; PlayerDie_TypeB later
        // disables this component.
        GameObject _Obj = SimpleScript.MakeObjectWithParent("Unit/AI", this.gameObject);
        _AI = _Obj.GetComponent<AI>();
        _AI.SetMyUnit();
    }

    public override void Start()
    {
        // ShowEquipItem runs before the attack loop, so the weapon models exist and the weapon
        // animator is enabled before the loop first toggles _WeaponObj.
        base.Start();

        //기본 무기를 등록한다.
        ShowEquipItem();

        //자동으로 공격한다.
        StartCoroutine("StartAutoAtk");

        _MyChar = CheckMyCharacter();
    }

    public void Hold()
    {
        // Stops movement and pauses the auto-attack loop; this class has no matching call that
        // resumes either.
        _Go = false;
        _AtkStop = true;
    }

    public void SetCustomEquipment(string ItemCode)
    {
        // Only weapon and shield types create a model here. The weapon is parented to _WeaponObj
        // without registering a hit trigger, unlike in ShowEquipItem.
        MyItemType ItemType = MyUtil.GetItemTypeWithItemCode(ItemCode);

        if (ItemType == MyItemType.Weapon_90)
        {
            _EquipWeapon = true;
            GameObject _Obj = SimpleScript.MakeObjectWithParent("Item/Weapon/" + ItemCode, _WeaponObj);
            NGUITools.SetChildLayer(_Obj.transform, 10);
        }

        if (ItemType == MyItemType.Shield)
        {
            GameObject _Obj = SimpleScript.MakeObjectWithParent("Item/Shield/" + ItemCode, _ShieldObj);
            NGUITools.SetChildLayer(_Obj.transform, 10);
        }
    }

    /// <summary>
    /// 캐릭터 정보를 설정한다.
    /// </summary>
    /// <param name="CharData">Char data.</param>
    /// <param name="CharType">Char type.</param>
    public void SetCharDataWithCharType(CharData CharData, MyCharType CharType)
    {
        _CharData = CharData;
        _Type = CharType;
    }

    //=====================================================================
    // 대화
    //=====================================================================
    public void StartShout()
    {
        // Stopping by name first restarts the 1.5 second timer, so the coroutine from an earlier
        // shout cannot hide a newer one early.
        StopCoroutine("ShowShout");
        StartCoroutine("ShowShout");
    }

    private IEnumerator ShowShout()
    {
        _ShoutObj.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        _ShoutObj.SetActive(false);
    }

    //=====================================================================
    //장착한 아이템.
    //=====================================================================
    private void ShowEquipItem()
    {
        // 슬롯에 해당하는 아이템을 생성해준다.
        if (_WeaponObj == null)
            return;

        // Each equipped slot is resolved to item data by unique ID. A missing record returns at
        // once, which skips the default weapon and leaves the weapon animator disabled.
        for (int i = 0; i < _CharData._Equip_Item.Count; i++)
        {
            ItemData ItemData = MyUtil.GetItemDataWithUniqueID((int)_CharData._Equip_Item[i]._UniqueId);
            if (ItemData == null)
                return;
            string ItemCode = ItemData._ItemCode;

            if (ItemData._ItemType == MyItemType.Weapon_90)
            {
                _EquipWeapon = true;
                GameObject _Obj = SimpleScript.MakeObjectWithParent("Item/Weapon/" + ItemCode, _WeaponObj);
                NGUITools.SetChildLayer(_Obj.transform, 10);

                // Only weapon models get SetHitTrigger(this); shield models are created without
                // it.
                Weapon _Weapon = _Obj.GetComponent<Weapon>();
                _Weapon.SetHitTrigger(this);
            }
            else if (ItemData._ItemType == MyItemType.Shield)
            {
                GameObject _Obj = SimpleScript.MakeObjectWithParent("Item/Shield/" + ItemCode, _ShieldObj);
                NGUITools.SetChildLayer(_Obj.transform, 10);
            }
        }

        // 무기가 없다면 기본 무기 장착
        if (_EquipWeapon == false)
        {
            // Fallback when no equipped item was a weapon, for example an empty equip list or
            // shields only.
            GameObject _Obj = SimpleScript.MakeObjectWithParent("Item/Weapon/weapon_000000", _WeaponObj);
            NGUITools.SetChildLayer(_Obj.transform, 10);

            Weapon _Weapon = _Obj.GetComponent<Weapon>();
            _Weapon.SetHitTrigger(this);
        }

        _WeaponAnimator.enabled = true;
    }

    public void HideEquipItem()
    {
        // 무기 숨김
        if (_WeaponObj != null)
            _WeaponObj.transform.localScale = Vector3.zero;

        // 방패 숨김
        if (_ShieldObj != null)
            _ShieldObj.transform.localScale = Vector3.zero;

        // Hiding also switches the hit box off, and UnHideEquipItem does not switch it back on;
        // the auto-attack loop reactivates it on its next swing.
        if (_HitObj != null)
            _HitObj.gameObject.SetActive(false);
    }

    public void UnHideEquipItem()
    {
        // 무기 표시
        if (_WeaponObj != null)
            _WeaponObj.transform.localScale = _WeaponScale;

        // 방패 표시
        if (_ShieldObj != null)
            _ShieldObj.transform.localScale = _ShieldScale;
    }

    public void ShowBackPack()
    {
        if (_BackPackObj != null)
            _BackPackObj.SetActive(true);
    }

    /// <summary>
    /// 공격으로 인한 피해
    /// </summary>
    /// <param name="AD">AD.</param>
    public override void SetDamage(AttackerData AD)
    {
        base.SetDamage(AD);

        // Checked after the base call, so in safe mode neither the screen effects nor the death
        // check below run.
        if (_SafeMode)
            return;

        if (_MyChar)
        {
            MainUIMgr.Singleton.ShowDamageScreenEffect();
            ShakeCamera._myShakeCam.StartShake(20, _transform.position);
        }

        // At zero HP or below the character dies. If it is the scene's first player character, the
        // potion UI is hidden first.
        if (_CharData._HP <= 0)
        {
            // 첫번째 캐릭터와 나의 캐릭터가 같으면 회복 팟 없앰
            // 내가 플레이 캐릭터가 아니면 체크 안함
            Player _FirstPlayer = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
            if (_FirstPlayer != null && _FirstPlayer == this)
            {
                MainUIMgr.Singleton.HidePotionUI();
            }

            Die();
        }
    }

    public void StartAttack()
    {
        // Attack must start before WaitAttackTime. Each runs at once until its first yield, so
        // Attack sees _WaitATK still false and swings, and then WaitAttackTime raises the flag. A
        // second call during the cooldown finds the flag true, and both coroutines end
        // immediately.
        StartCoroutine("Attack");
        StartCoroutine("WaitAttackTime");
    }

    private IEnumerator Attack()
    {
        // 공격 대기 상태 확인
        if (_WaitATK)
            yield break;

        // 무기 애니메이션
        _WeaponObj.SetActive(false);
        // Toggling the weapon object off and on restarts its animation from the beginning.
        _WeaponObj.SetActive(true);

        // The hit box opens one frame after the swing restarts and stays open for 0.1 seconds.
        yield return null;

        _HitObj.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        _HitObj.gameObject.SetActive(false);
    }

    private IEnumerator WaitAttackTime()
    {
        if (_WaitATK)
            yield break;

        // The obscured attack speed is read as a float; a value of 0 gives infinity, and the
        // cooldown never ends.
        float _WaitTime = (1 / (float)_CharData._PassiveData._ATKSpeed);
        // Example: an _ATKSpeed of 2 gives a 0.5 second cooldown, counted frame by frame with
        // Time.deltaTime into the public counter.
        _WaitATKTime = 0;
        _WaitATK = true;

        while (true)
        {
            _WaitATKTime += Time.deltaTime;

            if (_WaitATKTime >= _WaitTime)
                break;

            yield return null;
        }

        _WaitATK = false;
    }

    private IEnumerator StartAutoAtk()
    {
        if (_HitObj == null)
            yield break;

        GameObject _HitGameObj = _HitObj.gameObject;
        // The passive value is read only once, so later changes to attack speed do not reach the
        // running loop.
        _ATKSpeed = (float)_CharData._PassiveData._ATKSpeed;

        // 공속이 빠르게 진행되는 의문의 버그가 가끔 일어남.., 우선 최소값으로 넣음
        // 0.5 - 2초가 최소 2회는 공격 가능
        _ATKSpeed = Mathf.Max(_ATKSpeed, 0.5f);

        float _HitTriggerOnTime = 0.05f;
        // Each cycle takes a new unit ID, plays the sound, restarts the weapon animation, waits
        // 0.05 seconds, opens the hit box for _WaitATKTime seconds, closes it, and then waits out
        // the rest of the period.
        while (true)
        {
            // While paused, the hit box is forced off every frame, and the loop resumes as soon as
            // both flags are false.
            if (_SafeMode || _AtkStop)
            {
                _HitGameObj.SetActive(false);
                yield return null;
                continue;
            }

            // 언제 유닛으로 공격하지 모르니 미리 변환해놔야 함.
            this.ChangeUnitID();

            // 2D는 타격음이 여려개 나기 때문에 적용 안함...
            if (_JustSprite == false)
                PlayAttackSound();

            // 무기 애니메이션
            _WeaponObj.SetActive(false);
            _WeaponObj.SetActive(true);

            yield return new WaitForSeconds(_HitTriggerOnTime);

            //히트 박스 활성화
            _HitGameObj.SetActive(true);

            yield return new WaitForSeconds(_WaitATKTime);

            //히트 박스 닫기
            _HitGameObj.SetActive(false);

            // 원하는 공격 속도 - 전의 과정들을 거기에서 뺌.
            float _Delay = (1 / _ATKSpeed) - _HitTriggerOnTime - _WaitATKTime;

            // Example: _ATKSpeed 2 and _WaitATKTime 0.1 give 0.5 - 0.05 - 0.1 = 0.35 seconds, so
            // one full cycle takes 0.5 seconds.
            yield return new WaitForSeconds(_Delay);
        }
    }

    /// <summary>
    /// 내 캐릭터인지 확인
    /// </summary>
    /// <returns></returns>
    private bool CheckMyCharacter()
    {
        // A character counts as the player's own exactly when it carries a MyController component.
        bool _IsMyChar = false;

        // 야 내 캐릭터는 컨트롤이 있단다.
        if (this.GetComponent<MyController>() != null)
        {
            _IsMyChar = true;
        }

        return _IsMyChar;
    }

    private void Die()
    {
        _IsDie = true;

        // Movement physics stop at once; the chosen death coroutine handles the animation and
        // cleanup.
        _Rigidbody.velocity = Vector3.zero;

        // 리그
        if (MainSceneMgr._StageData._StageMode == StageMode.League)
        {
            // League deaths always use PlayerDie_TypeC, whether or not this is the player's own
            // character.
            StartCoroutine("PlayerDie_TypeC");
            return;
        }

        // For the player's own character, dungeon mode uses the respawn path TypeB and any other
        // mode ends the game through TypeA. Other characters always use TypeB.
        if (_MyChar)
        {
            //============================
            // 던전모드 리스폰
            //============================
            if (MainSceneMgr._StageData._StageMode == StageMode.Dungeon)
            {
                StartCoroutine("PlayerDie_TypeB");
            }
            else
            {
                StartCoroutine("PlayerDie_TypeA");
            }
        }
        else
        {
            StartCoroutine("PlayerDie_TypeB");
        }
    }

    /// <summary>
    /// 플레이어 캐릭터의 죽음=================================.
    /// </summary>
    /// <returns>The die.</returns>
    private IEnumerator PlayerDie_TypeA()
    {
        // The sequence allows 3.8 seconds for the death animation and the scene coroutine, then a
        // fade-out, then 1 more second before the GameOver scene loads.
        MainSceneMgr.Singleton._GameOver = true;
        _Collider.gameObject.SetActive(false);
        PlayAni(PlayerState.Die);

        _Go = false;
        _AtkStop = true;

        MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("체력이 없어 쓰려졌다."));
        // This coroutine is started on the scene manager, so it runs on that object rather than on
        // this one.
        MainSceneMgr.Singleton.StartCoroutine("PlayerDie", this._gameObject);

        _CharInfoUI.Hide();
        MyUtil.AddAchievementValue("Achievement_07");

        yield return new WaitForSeconds(3.8f);

        GameObject _FIFO = SimpleScript.MakeObjectWithParent("UI/FIFO", MainUIMgr.Singleton._MainUI);
        _FIFO.GetComponent<FIFO>()._Type = FIFOType.FadeOut;

        yield return new WaitForSeconds(1);

        SimpleScript.LoadScene("GameOver");
    }

    //=========================================================================
    // 다시
    //=========================================================================
    private IEnumerator PlayerDie_TypeB()
    {
        // Assumes _AI was set by SetAI, or `_AI.enabled = false` below throws; PlayerDie_TypeC
        // checks for null but this path does not.
        _Collider.gameObject.SetActive(false);

        PlayAni(PlayerState.Die);

        _Go = false;
        _AtkStop = true;

        _CharInfoUI.Hide();

        _AI.enabled = false;

        //마법효과
        yield return new WaitForSeconds(2f);

        ShowBodyEffectWithGameObject("Effect/MainScene/Char_Spawn_Effect_01", true);

        //게임오버 확인
        bool _GameOver = true;
        // Scans the user's character list for the first character with HP above zero. If one is
        // found, the current position is stored, MakePlayerDungeonMode is called, and the scan
        // stops.
        for (int i = 0; i < UserMgr.Singleton._CharList.Count; i++)
        {
            if ((int)UserMgr.Singleton._CharList[i]._HP > 0)
            {
                _GameOver = false;

                MainSceneMgr.Singleton._LastPlayerPosition = transform.position;
                MainSceneMgr.Singleton.MakePlayerDungeonMode(true);
                break;
            }
        }

        // With no living character left, this one shrinks, fades out after 1.5 seconds, and the
        // dungeon lobby loads 1.5 seconds later.
        if (_GameOver)
        {
            _transform.localScale = Vector3.zero;

            yield return new WaitForSeconds(1.5f);

            GameObject _FIFO = SimpleScript.MakeObjectWithParent("UI/FIFO", MyUtil.GetMainUI());
            _FIFO.GetComponent<FIFO>()._Type = FIFOType.FadeOut;

            yield return new WaitForSeconds(1.5f);

            SimpleScript.LoadScene("DungeonLobbyScene");
        }

        // Reached in both cases, so this object is also destroyed after a replacement is made.
        Destroy(_gameObject);
    }

    /// <summary>
    /// 리그 죽음
    /// </summary>
    private IEnumerator PlayerDie_TypeC()
    {
        // The AI is disabled only if one was created.
        if (_AI != null)
            _AI.enabled = false;

        _Collider.gameObject.SetActive(false);

        PlayAni(PlayerState.Die);
		_IsDie = true;

        _Go = false;
        _AtkStop = true;

        _CharInfoUI.Hide();

        yield return new WaitForSeconds(1f);

        ShowBodyEffectWithGameObject("Unit/MonsterDie_01", true);
        ShakeCamera._myShakeCam.StartShake(4, _transform.position);

        // Zero scale hides the body; this path never calls Destroy.
        _transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(1f);

        // Only the player's own character gets a dummy before the league end check.
        if (_MyChar)
        {
             MainSceneMgr.Singleton.MakeDummyPlayer();
        }

        MainSceneMgr.Singleton.CheckLeagueFinish();
    }

    /// <summary>
    /// 표정을 변경한다.
    /// </summary>
    /// <param name="FaceState">Face state.</param>
    public void SetFace(MyFaceState FaceState)
    {
        // Face states other than Normal and Wow leave the face unchanged.
        if (FaceState == MyFaceState.Normal)
        {
            // 기본
            _transform.FindChild("Body/Char/Char/Wow").gameObject.SetActive(false);
        }
        else if (FaceState == MyFaceState.Wow)
        {
            // 깜짝 놀라는 표정
            _transform.FindChild("Body/Char/Char/Wow").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 옷을 벗는다..
    /// </summary>
    public void SetNude()
    {
        // Swaps the clothed body object for the nude one; nothing in this class swaps them back.
        _transform.FindChild("Body/Char/Char/Body").gameObject.SetActive(false);
        _transform.FindChild("Body/Char/Char/Nude").gameObject.SetActive(true);
    }

    /// <summary>
    /// 애니메이션 플레이
    /// </summary>
    /// <param name="Ani">Ani.</param>
    public void PlayAni(PlayerState Ani)
    {
        // 기본 ㅡㅡ
        if (Ani == PlayerState.Normal)
        {
            // Each branch finds the character Animator by path and plays the state of the same
            // name; other PlayerState values play nothing.
            _transform.FindChild("Body/Char/Char").GetComponent<Animator>().Play("Normal");
        }
        // 죽는다.
        else if (Ani == PlayerState.Die)
        {
            _transform.FindChild("Body/Char/Char").GetComponent<Animator>().Play("Die");
        }
        // 우는다.
        else if (Ani == PlayerState.Cry)
        {
            _transform.FindChild("Body/Char/Char").GetComponent<Animator>().Play("Cry");
        }
        // 얼어있는다.
        else if (Ani == PlayerState.Freeze)
        {
            _transform.FindChild("Body/Char/Char").GetComponent<Animator>().Play("Freeze");
        }
    }

    //=========================================================================
    //스킬 사용
    //=========================================================================
    public void UseSkill(int Index)
    {
        // While _SkillOn is set, this index overload shows a log message, whereas the code
        // overload returns silently.
        if (_SkillOn)
        {
            MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("No_Skill_01"));
            return;
        }

        // The index selects an equipped skill code; the quest check runs only after a skill was
        // attempted.
        string _ItemCode = (string)_CharData._Equip_Skill[Index];

        UseSkill(_ItemCode);

        MyUtil.CheckQuestCode(MyQuestCode.Use_Skill_01);
    }

    public void UseSkill(string ItemCode)
    {
        if (_SkillOn)
            return;

        string _Name = string.Empty;

        // Three item codes map to three skill prefabs, which are created as children of this
        // character before the cast sound plays.
        if (ItemCode.Equals("Item_000050"))
        {
            _Name = "Char_Skill_01";
        }
        else if (ItemCode.Equals("Item_000051"))
        {
            _Name = "Char_Skill_02";
        }
        else if (ItemCode.Equals("Item_000052"))
        {
            _Name = "Char_Skill_03";
        }

        SimpleScript.MakeObjectWithParent("Skill/CharSkill/" + _Name, this._gameObject);

        // 마법 캐스팅 사운드
        MyAudioMgr.instance.PlaySound("MagicCast_01");
    }

    /// <summary>
    /// 포션을 사용
    /// </summary>
    /// <param name="ItemCode">Item code.</param>
    public void UseHpPotion(string ItemCode)
    {
        Item_DbRow _ItemRow = G2U._Item_DB.GetRow(ItemCode);
        // The heal amount is the item row's Etc value converted to int.
        int _HealValue = SimpleScript.ConvertInt(_ItemRow._Etc_Value);

        _CharData._HP += _HealValue;
        // Example: HP 80, max 100 and a heal of 30 give 110, which is clamped to 100.
        _CharData._HP = Mathf.Min(_CharData._HP, MyUtil.GetMaxHP(_CharData));
        ReloadHp();

        // Use_Postion
        ShowBodyEffectWithGameObject("Effect/Use_Postion_01", true);

        GameObject _HpLabel = SimpleScript.MakeObjectWithParent("UI/MainScene/HpLabel_UI", MainUIMgr.Singleton._EffectUI);
        // The label shows the full heal value (30 in the example), not the 20 actually restored.
        _HpLabel.GetComponent<HpLabel>().SetHpText(_HealValue, this._gameObject);

        // 마법 캐스팅 사운드
        MyAudioMgr.instance.PlaySound("UseItem_01");
    }
} // End Of Class =================================================================

public class PlayerWeaponAni : MonoBehaviour
{
    public string[] _AniList;

    private Animator _AniMator;

    protected void Awake()
    {
        _AniMator = GetComponent<Animator>();
    }

    public void StartAttackAni()
    {
        // The animator is enabled on every call, so it only runs once an attack animation is
        // requested.
        _AniMator.enabled = true;
        // Random.Range with int bounds excludes the upper bound, so an index from 0 to length
        // minus one is picked; the list needs at least one name.
        int _Random = Random.Range(0, _AniList.Length);
        _AniMator.Play(_AniList[_Random]);
    }
}
