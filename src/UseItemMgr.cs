/*
 * Drives the quick-use potion and skill slots. The first equipped item of each kind is shown as a
 * title icon, and the rest go into a hidden list that slides in on demand. Start polls each frame
 * until MainSceneMgr has a character, caches its Player, then builds the UI. Using an item removes
 * its list entry, starts a three-second lock that blocks further use of that kind, rebuilds every
 * icon and saves user data. ReloadAllTitleIcon is the one rebuild path; it also runs three seconds
 * after a list opens, which collapses the list again.
 */
using UnityEngine;
using System.Collections;

public class UseItemMgr : MonoBehaviour
{
    public GameObject _SkillLockObj;
    public GameObject _TitleSkillPos;
    public UILabel    _TitleSkillLabel;
    public GameObject _SkillList;
    public GameObject _SkillHere;
    GameObject        _SkillListGrid;

    public GameObject _HpPotionLockObj;
    public GameObject _TitleHpPos;
    public UILabel    _TitleHPLabel;
    public GameObject _HpList;
    public GameObject _HpHere;
    GameObject        _HpListGrid;

    /// <summary>
    /// Set by SetPlayer; it stays null until MainSceneMgr has a character.
    /// </summary>
    Player _MyPlayer;

    void Awake()
    {
        // The grids are looked up once here, so each rebuild can clear and refill them directly.
        _HpListGrid   = _HpList.GetComponentInChildren<UIGrid>().gameObject;
        _SkillListGrid = _SkillList.GetComponentInChildren<UIGrid>().gameObject;
    }


    IEnumerator Start()
    {
        while(true)
        {
            if (MainSceneMgr.Singleton._MyChar != null)
            {
                SetPlayer();
                break;
            }
            yield return null;
        }

        ReloadAllTitleIcon();
    }


    public void SetPlayer()
    {
        _MyPlayer = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
    }


    public void ReloadAllTitleIcon()
    {
        gameObject.SetActive(true);

        ShowTitleHpPotionIcon();
        MakeHpItemList();

        ShowTitleSkillIcon();
        MakeSkillItemList();
    }


    // Use Potion
    public void UsePotion(int Index)
    {
        if (_MyPlayer == null || _MyPlayer._CharData._Equip_Potion.Count == 0)
            return;

        if (_MyPlayer._IsDie)
            return;

        if (_HpPotionLockObj.activeSelf) return;

        // Index points into _Equip_Potion, and removing it shifts later entries down. Example:
        // with potions [A,B,C], UsePotion(1) uses B and leaves [A,C]. The title still shows A and
        // the list now shows C.
        _MyPlayer.UseHpPotion(_MyPlayer._CharData._Equip_Potion[Index]);
        _MyPlayer._CharData._Equip_Potion.RemoveAt(Index);
        MyUtil.AddAchievementValue("Achievement_11");
        MyUtil.CheckQuestCode(MyQuestCode.Use_Potion_01);
        // The lock starts before the rebuild, so the rebuilt slots appear while the lock object is
        // already active.
        SlotLock(UseItemSlotType.Hp);
        ReloadAllTitleIcon();

        MainUIMgr.Singleton.ShowLog(MyLogType.System, MyUtil.GetLocalizeTextWithKey("Log_05"));
        UserMgr.Singleton.SaveUserData();
    }


    // Use Skill
    public void UseSkill(int Index)
    {
        if (_MyPlayer == null)
            return;

        if (_MyPlayer._CharData._Equip_Skill.Count == 0)
            return;

        if (_SkillLockObj.activeSelf) return;

        // Unlike potions, skills are also blocked while the player's _AtkStop flag is set.
        if (_MyPlayer._AtkStop) return;

        // The player receives the list index here, while potions are passed the item code.
        _MyPlayer.UseSkill(Index);
        _MyPlayer._CharData._Equip_Skill.RemoveAt(Index);
        SlotLock(UseItemSlotType.Skill);
        ReloadAllTitleIcon();
        UserMgr.Singleton.SaveUserData();
    }
    



    //// Title Equip Item
    // Title Hp Potion
    void ShowTitleHpPotionIcon()
    {
        // Cleared first, so with no equipped potion the title slot is left empty.
        _TitleHPLabel.text = string.Empty;
        NGUITools.DestroyChildren(_TitleHpPos.transform);

        if (_MyPlayer == null || _MyPlayer._CharData._Equip_Potion.Count == 0)
            return;

        string _Code = _MyPlayer._CharData._Equip_Potion[0];
        GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/MainScene/UseItemSlot", _TitleHpPos);
        UseItemSlot _EquipSlot = _Slot.GetComponent<UseItemSlot>();
        _EquipSlot.SetTitle();
        // The title slot is always bound to index 0, the first equipped potion.
        _EquipSlot.SetEquipItemIndex(_MyPlayer._CharData, UseItemSlotType.Hp, 0);
        _TitleHPLabel.text = MyUtil.GetItemName(_Code);
    }


    // Title Skill
    void ShowTitleSkillIcon()
    {
        _TitleSkillLabel.text = string.Empty;
        NGUITools.DestroyChildren(_TitleSkillPos.transform);

        if (_MyPlayer == null || _MyPlayer._CharData._Equip_Skill.Count == 0)
            return;

        string _Code = _MyPlayer._CharData._Equip_Skill[0];
        GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/MainScene/UseItemSlot", _TitleSkillPos);
        UseItemSlot _EquipSlot = _Slot.GetComponent<UseItemSlot>();
        _EquipSlot.SetTitle();
        _EquipSlot.SetEquipItemIndex(_MyPlayer._CharData, UseItemSlotType.Skill, 0);
        _TitleSkillLabel.text = MyUtil.GetItemName(_Code);
    }


    // Item List
    void MakeHpItemList()
    {
        _HpHere.SetActive(true);
        _HpList.SetActive(false);
        NGUITools.DestroyChildren(_HpListGrid.transform);

        for (int i = 0; i < _MyPlayer._CharData._Equip_Potion.Count; ++i)
        {
            // Index 0 is already shown as the title, so the list holds entries from 1 on. Each
            // slot gets its real list index.
            if (i == 0) continue;
            GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/MainScene/UseItemSlot", _HpListGrid);
            UseItemSlot _EquipSlot = _Slot.GetComponent<UseItemSlot>();
            _EquipSlot.SetEquipItemIndex(_MyPlayer._CharData, UseItemSlotType.Hp, i);
        }
        _HpListGrid.GetComponent<UIGrid>().Reposition();

        // When the grid has no children, _HpHere is hidden as well.
        if (_HpListGrid.transform.childCount == 0)
        {
            _HpHere.SetActive(false);
        }
    }


    // Item List
    void MakeSkillItemList()
    {
        _SkillHere.SetActive(true);
        _SkillList.SetActive(false);
        NGUITools.DestroyChildren(_SkillListGrid.transform);

        for (int i = 0; i < _MyPlayer._CharData._Equip_Skill.Count; ++i)
        {
            if (i == 0) continue;
            GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/MainScene/UseItemSlot", _SkillListGrid);
            UseItemSlot _EquipSlot = _Slot.GetComponent<UseItemSlot>();
            _EquipSlot.SetEquipItemIndex(_MyPlayer._CharData, UseItemSlotType.Skill, i);
        }
        _SkillListGrid.GetComponent<UIGrid>().Reposition();

        if (_SkillListGrid.transform.childCount == 0)
        {
            _SkillHere.SetActive(false);
        }
    }

    
#region ItemList

    public void ShowHpList()
    {
        _HpList.SetActive(true);
        TweenPosition _Tw = _HpList.GetComponentInChildren<TweenPosition>();
        // The tween is rewound before playing, so each open slides in from the start position.
        _Tw.ResetToBeginning();
        _Tw.PlayForward();
        _HpHere.SetActive(false);

        // Invoked by name after three seconds. The rebuild deactivates _HpList again and restores
        // _HpHere if there are extra potions.
        Invoke("ReloadAllTitleIcon", 3f);
        MyAudioMgr.instance.PlaySound("Touch_01");
    }


    public void ShowSkillList()
    {
        _SkillList.SetActive(true);
        TweenPosition _Tw = _SkillList.GetComponentInChildren<TweenPosition>();
        _Tw.ResetToBeginning();
        _Tw.PlayForward();
        _SkillHere.SetActive(false);

        Invoke("ReloadAllTitleIcon", 3f);
        MyAudioMgr.instance.PlaySound("Touch_01");
    }

#endregion


#region LockSlot
    public void SlotLock(UseItemSlotType Type)
    {
        if (Type == UseItemSlotType.Hp)
        {
            // The coroutine is started by name with the lock object as its single argument.
            StartCoroutine("LockSlotStart", _HpPotionLockObj);
        }
        else if (Type == UseItemSlotType.Skill)
        {
            StartCoroutine("LockSlotStart", _SkillLockObj);
        }
    }

    IEnumerator LockSlotStart(GameObject LockObj)
    {
        LockObj.SetActive(true);

        UISprite _LockSprite    = LockObj.GetComponentInChildren<UISprite>();
        UILabel  _LockCountLabel = LockObj.GetComponentInChildren<UILabel>();
        float    _MaxTime       = 3f;
        float    _Time          = _MaxTime;

        while (true)
        {
            // The yield comes first, so the countdown starts with the first frame's delta.
            yield return null;
            _Time -= Time.deltaTime;

            _LockCountLabel.text = _Time.ToString("0.0");
            // Example: with 2.5 seconds left, the label shows "2.5" and the fill is 2.5/3, about
            // 0.83.
            _LockSprite.fillAmount = _Time / _MaxTime;

            if (_Time <= 0)
            {
                // Hiding the lock object is what lets UsePotion or UseSkill act again.
                LockObj.SetActive(false);
                break;
            }
        }
    }


    public void ResetLockObj()
    {
        // Both lock objects are hidden at once.
        _HpPotionLockObj.SetActive(false);
        _SkillLockObj.SetActive(false);
    }
#endregion
}
