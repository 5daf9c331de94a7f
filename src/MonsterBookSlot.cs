/*
 * Shows one monster book entry and forwards a touch to the parent MonsterBookUI's detail view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterBookSlot : MonoBehaviour{

    public UILabel _NumLabel;
    public UISprite _IconSprite;
    public UILabel _NameLabel;

    public string _MonsterPrefabName = string.Empty;

    // Use this for initialization
    void Start () {
	
	}

    public void SetMonsterPrefabName(string MonsterPrefabName)
    {
        _MonsterPrefabName = MonsterPrefabName;
        ShowInfo();
    }

    void ShowInfo()
    {
        // The number comes from the slot's position in its parent when this runs, so the third
        // child reads "3.". The prefab name also serves as the sprite name.
        _NumLabel.text = (this.transform.GetSiblingIndex() + 1).ToString() + ".";
        _NameLabel.text = MyUtil.GetMonsterNameWithPrefabName(_MonsterPrefabName);
        _IconSprite.spriteName = _MonsterPrefabName;
    }

    public void TouchBtn()
    {
        GetComponentInParent<MonsterBookUI>().ShowDetailUI(_MonsterPrefabName);
    }


}
