/*
 * Builds one slot per entry in the player's monster book. When a slot is touched, it fills a
 * detail panel with every stage where that monster appears. GetStageList walks the stage table by
 * probing generated stage codes until a lookup fails. ShowList then turns the result into detail
 * rows one frame at a time, behind a loading indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterBookUI : MonoBehaviour{

    public GameObject _Grid;
    public GameObject _DetailUI;
    public GameObject _Loading;
    public GameObject _NoSlot;

	// Use this for initialization
	void Start () {

        ShowMonsterList();
    }
	
    

    void ShowMonsterList()
    {
        int allCount = UserMgr.Singleton._MonsterBookList.Count;
        // An empty book shows the placeholder and skips the grid layout.
        if (allCount == 0)
        {
            _NoSlot.SetActive(true);
            return;
        }
        for(int i = 0; i < allCount; i++)
        {
            GameObject _SlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MonsterBookSlot", _Grid);
            MonsterBookSlot _Slot = _SlotObj.GetComponent<MonsterBookSlot>();
            _Slot.SetMonsterPrefabName((string)UserMgr.Singleton._MonsterBookList[i]);
        }
        _Grid.GetComponent<UIGrid>().Reposition();
    }

	public void ShowDetailUI(string MonsterPrefabName)
	{
        // Started by name with one argument; nothing stops it, so a second touch starts a second
        // run that shares the same grid.
        StartCoroutine("ShowList", MonsterPrefabName);
	}

	IEnumerator ShowList(string MonsterPrefabName)
	{
		_Loading.SetActive(true);
        _DetailUI.SetActive(true);

        UILabel _Name = _DetailUI.transform.FindChild("UI/Name").GetComponent<UILabel>();
        UISprite _Icon = _DetailUI.transform.FindChild("UI/Icon").GetComponent<UISprite>();
        GameObject _DetailGrid = _DetailUI.transform.FindChild("UI/List/Grid").gameObject;
        // The grid stays hidden and the loading indicator visible while rows are built over
        // several frames.
        _DetailGrid.SetActive(false);
        _Icon.spriteName = MonsterPrefabName;
        _Name.text = MyUtil.GetMonsterNameWithPrefabName(MonsterPrefabName);

        List<string> _StageList = GetStageList(MonsterPrefabName);
        NGUITools.DestroyChildren(_DetailGrid.transform);
        for (int i = 0; i < (_StageList.Count); i++)
        {
            // One frame per row spreads the work out, so 10 stages take 10 frames.
            yield return null;
			GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/MonsterBookDetailSlot", _DetailGrid);
            UILabel _StageName = _Slot.transform.FindChild("StageName").GetComponent<UILabel>();
			_StageName.text = MyUtil.GetStageName(_StageList[i]);

            UILabel _StageCode = _Slot.transform.FindChild("StageCode").GetComponent<UILabel>();
			// A code such as "Stage_1_2_1" splits into Stage, 1, 2, 1. That gives the label "Stage
			// 1-2" and turns on the "Theme/1" child.
			string[] _StageCodeArr = _StageList[i].Split('_');
            _StageCode.text = "Stage " + _StageCodeArr[1] + "-" + _StageCodeArr[2];
            _Slot.transform.FindChild("Theme/" + _StageCodeArr[1]).gameObject.SetActive(true);
        }

        _DetailGrid.SetActive(true);
        _Loading.SetActive(false);
        _DetailGrid.GetComponent<UIGrid>().Reposition();
        _DetailGrid.GetComponentInParent<UIScrollView>().ResetPosition();
	}

    /// <summary>
    /// Themes run from 1 to the configured count. In each theme, stage numbers count up from 1
    /// until the difficulty-1 code is missing. For each stage, difficulties count up until a code
    /// is missing. A stage is listed once, by its difficulty-1 code, as soon as any difficulty has
    /// the monster in wave 1 or 2. For example, a monster found only in Stage_1_2_3 yields
    /// "Stage_1_2_1".
    /// </summary>
    List<string> GetStageList(string MonsterPrefabName)
    {
        List<string> TmpList = new List<string>();
        int ThemeCount = MyUtil.GetConfigDB()._Theme_Count;
        int StageNum = 0;
        int Difficulty = 0;

        for (int i = 0; i < ThemeCount; i++)
        {
            while(true)
            {
                StageNum++;
                string _StageConvertCode = "Stage_" + (i + 1) + "_" + StageNum + "_1";
                if(G2U._Stage_DB.GetRow(_StageConvertCode) == null)
                {
                    // Resetting both counters lets the next theme start again at stage 1,
                    // difficulty 1.
                    StageNum = 0;
                    Difficulty = 0;
                    break;
                }
                while(true)
                {
                    Difficulty++;
                    string _HardStageConvertCode = "Stage_" +(i + 1)+ "_" + StageNum + "_" +Difficulty;
                    if(G2U._Stage_DB.GetRow(_HardStageConvertCode) != null)
                    {
                        List<string> _Wave01List = G2U._Stage_DB.GetRow(_HardStageConvertCode)._Wave1_Mob_List;
                        List<string> _Wave02List = G2U._Stage_DB.GetRow(_HardStageConvertCode)._Wave2_Mob_List;
                        if(CheckMonsterList(_Wave01List, MonsterPrefabName) || CheckMonsterList(_Wave02List, MonsterPrefabName))
                        {
                            TmpList.Add("Stage_" + (i + 1) + "_" + StageNum + "_" + 1);

                            Difficulty = 0;
                            break;
                        }
                    }
                    else
                    {
                        Difficulty = 0;
                        break;
                    }
                }
            }
        }

        return TmpList;
    }

    /// <summary>
    /// Maps each monster code to its prefab name through the monster table and returns true on the
    /// first match. An empty list returns false.
    /// </summary>
    bool CheckMonsterList(List<string> List, string MonsterPrefabName)
    {
        for(int i = 0; i < List.Count; i++)
        {
            string _MonsterCode = List[i];
            string _Monster_PrefabName = G2U._Monster_DB.GetRow(_MonsterCode)._PrefabName;
            
            if(MonsterPrefabName.Equals(_Monster_PrefabName))
            {
                return true;
            }
        }
        return false;
    }
}
