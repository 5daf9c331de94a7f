/*
 * Drives one row of a dungeon floor list, reading and writing the entry of
 * UserMgr.Singleton._ClearDungeonFloorIndex at _FloorIndex. The owner calls SetCostKey and
 * SetFloorIndex to fill the row, and the return of SetFloorIndex says whether the floor is open.
 * TouchRepair spends the cost to open a closed floor and reloads the parent DungeonFloorUI.
 * GoToDungeon runs the open, theme and special-floor checks, spends the cost, builds the stage
 * data and loads the NextMap scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DungeonFloorSlot : MonoBehaviour {

    public ObscuredInt _FloorIndex;
    public GameObject _Open;
    public GameObject _TopFloor;

    public GameObject _Broken;
    public GameObject _EvilFloor;
    public UILabel _FloorLabel;

    ObscuredInt _CostKey;


    public void TouchRepair()
    {
        
        int HaveKeyCount = MyUtil.GetItemCountFromInventory("Item_000500");

        // If SetCostKey was never called, the cost is 0 and this check always passes.
        if (HaveKeyCount < _CostKey)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "NoKey_01");
            return;
        }

        // The count was checked just above, so the result of SubKey is not tested here.
        UserMgr.Singleton.SubKey(_CostKey);


        // ShowReward and GoToDungeon both read this _Floor flag, which is why the list is reloaded
        // and the data saved afterwards.
        UserMgr.Singleton._ClearDungeonFloorIndex[_FloorIndex]._Floor = true;
       

        MyUtil.ShowAlertWithLocalizeKey("DungeonAlert_03");

        GetComponentInParent<DungeonFloorUI>().ReloadFloorList();

        CurrentKeyUI.Singleton.ShowKeyCount();

        SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI());
        UserMgr.Singleton.SaveUserData();
    }

    public void SetCostKey(int CostKey) {
        _CostKey = CostKey;
    }

    /// <summary>
    /// Returns true only when the floor's _Floor flag is set, and only then is the evil marker
    /// updated; a closed floor leaves _EvilFloor in its prior state.
    /// </summary>
    public bool SetFloorIndex(int Index) {

        

        _FloorIndex = Index;

        ShowFloor();
        bool isOk = ShowReward();

        if (isOk)
        {
            ShowEvilFloor();
        }

        return isOk;
    }

    void ShowEvilFloor() {
        if (UserMgr.Singleton._ClearDungeonFloorIndex[_FloorIndex]._EvilFloor)
        {
            _EvilFloor.SetActive(true);
        }
        else {
            _EvilFloor.SetActive(false);
        }
    }

    void ShowFloor() {


        _FloorLabel.text = MyUtil.GetDungeonFloorRangeString(_FloorIndex);
        
    }

    bool ShowReward()
    {
        bool isOk = true;
        // FloorNumber is (_FloorIndex + 1) times _BossDungeonFloor. With 10 per boss, index 2
        // gives 30, which counts as special when _Dungeon_Speical_Floor divides 30.
        int FloorNumber = _FloorIndex * MyUtil.GetConfigDB()._BossDungeonFloor + MyUtil.GetConfigDB()._BossDungeonFloor;
        //Special 아이템 루팅이 가능한 던전 인덱스
        if (FloorNumber % MyUtil.GetConfigDB()._Dungeon_Speical_Floor == 0)
        {
            _Open.transform.FindChild("Normal").gameObject.SetActive(false);
            _Open.transform.FindChild("Special").gameObject.SetActive(true);

            if (UserMgr.Singleton._ClearDungeonFloorIndex[_FloorIndex]._Floor == false)
            {
                _Broken.SetActive(true);
                // A closed special floor shows the broken overlay with its Repair child hidden,
                // while a closed normal floor leaves that child as it is.
                _Broken.transform.FindChild("Repair").gameObject.SetActive(false);
                isOk = false;
            }
        }
        else
        {
            if (UserMgr.Singleton._ClearDungeonFloorIndex[_FloorIndex]._Floor == false)
            {
                _Broken.SetActive(true);
                isOk = false;
            }
        }

        return isOk;
    }
    
    public void GoToDungeon()
    {

        if (UserMgr.Singleton._ClearDungeonFloorIndex[_FloorIndex]._Floor == false)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "No_Dungeon_01");
            return;
        }

        //특별 던전일 경우 스테이지 조건 확인
        if (CheckNeedTheme() == false )
        {
            return;
        }

        //특별 던전일 경우 특수 지역에 적금이 부어야 입장가능.
        int SpecialDungeonIndex = MyUtil.GetSpecialDungeonIndex();
        // The special floor ends each group of SpecialDungeonIndex + 1, as ShowReward marks it.
        if((_FloorIndex + 1) % (SpecialDungeonIndex + 1) == 0)
        {
            // Example: with SpecialDungeonIndex 4, indices 4, 9 and 14 pass the test above, and
            // index 9 then needs CheckEnter to pass over indices 5 to 8.
            if (CheckEnter() == false)
            {
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoDungeon_01");
                return;
            }
        }

        // The cost is taken only after every check has passed, so a refused entry spends nothing;
        // the save comes before the scene load.
        if (UserMgr.Singleton.SubKey(_CostKey) == false) {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoKey_01");
            return;
        }

        MainSceneMgr._StageData = MyUtil.GetNewDungeonStageData(_FloorIndex);

        UserMgr.Singleton.FullChargeHp();
        UserMgr.Singleton.SaveUserData();
        SimpleScript.LoadScene("NextMap");
    }

    bool CheckEnter() {

        int SpecialDungeonIndex = MyUtil.GetSpecialDungeonIndex();

        bool isOk = true;

        // Scans the SpecialDungeonIndex floors just below this one; any of them with _EvilFloor
        // set blocks entry.
        for (int i = (_FloorIndex - SpecialDungeonIndex); i < _FloorIndex; i++)
        {
            if (UserMgr.Singleton._ClearDungeonFloorIndex[i]._EvilFloor)
            {
                isOk = false;
            }
        }

        return isOk;
    }

    bool CheckNeedTheme()
    {
        string key = "Detail_Floor_"+ _FloorIndex.ToString("n0");

        // If there is no Detail_Floor row for this index, the floor has no stage requirement.
        if (G2U._Dungeon_DB.GetRow(key) == null)
            return true;

        string needStageCode = G2U._Dungeon_DB.GetRow(key)._Need_StageCode;
        bool isHave = SimpleScript.FindList<ObscuredString>(UserMgr.Singleton._OpenStageList, needStageCode);

        // A stage code of the form A_B_C is shown as "B-C" in the alert.
        string stageLabel = needStageCode.Split('_')[1] + "-" + needStageCode.Split('_')[2];

        if (isHave == false)
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "Err_16" , stageLabel);

        return isHave;
    }


    /// <summary>
    /// Switches the row from its open content to the top-floor marker.
    /// </summary>
    public void SetTopFloor() {
        _Open.SetActive(false);
        _TopFloor.SetActive(true);
    }
}
