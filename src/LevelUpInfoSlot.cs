/*
 * Fills one level-up reward row: lock icon state, required level, passive name and formatted
 * value.
 */
using UnityEngine;

public class LevelUpInfoSlot : MonoBehaviour{

    public UILabel _Title;
    public UILabel _Value;
    public GameObject _LockIcon;
    public UILabel _Level;

	// Use this for initialization
	void Start () {
	
	}

    public void SetLevelUpInfoSlot(string PassiveType, float Value, int NeedLv, bool LockIconState)
    {
        _LockIcon.SetActive(LockIconState);
        _Level.text = "Lv." + NeedLv;
        // Enum.Parse is case-sensitive and throws if the string names no PassiveType member.
        _Title.text = MyUtil.GetPassiveName((PassiveType)System.Enum.Parse(typeof(PassiveType), PassiveType));
        _Value.text = MyUtil.GetPassiveValueString(PassiveType, Value);
    }
}
