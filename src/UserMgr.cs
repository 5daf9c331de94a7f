/*
 * Keeps the single player profile for the game and moves it between memory and encrypted local
 * storage. The first instance to wake becomes Singleton and survives scene loads, and later copies
 * destroy themselves. On Start it loads the saved profile, starts two coroutines that tick about
 * once per real second to count an ad timer and played minutes, and, when a save exists, asks a
 * server whether the player is blocked. Saving flattens the Obscured fields into a SaveUserData
 * record, serializes it to JSON, encrypts it and stores it under "UserData", and loading runs the
 * same steps backwards. Currency, experience and inventory methods change the fields and raise the
 * static ReloadTopInfo event so subscribed UI can redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using UnityEngine.Advertisements;
using Google2u;
public class UserMgr : MyClass {
    public static string _ConfigCode = "Config_01";
    public static List<string> _AllWeaponList = new List<string>();
    public static List<string> _AllShieldList = new List<string>();
    public static List<string> _AllAccessoriList = new List<string>();
    /// <summary>
    /// Stays 0 until set during Start; while it is 0, AddExp returns false at once because any
    /// level is at or above it.
    /// </summary>
    public static int _MaxCharLv = 0;
    public CountryCode _CountryCode;

    public static UserMgr Singleton; //자기자신을 가리키는 변수
    /// <summary>
    /// Saved as plain strings and rebuilt in place on load, so other holders of this list see the
    /// loaded contents.
    /// </summary>
    public List<ObscuredString> _OpenStageList = new List<ObscuredString>();
    [HideInInspector]
    public bool[] _StageBuff = new bool[3]; //Def,하드코어 속도, 무한속도
    public ObscuredString _StartTime; //게임 최초 시작 시간
    public ObscuredString _Nick; //유저 닉네임
    public ObscuredString _UniqueId; //유저 구분용 아이디
    public List<CharData> _CharList; //유저 캐릭터 데이터
    public ObscuredInt _CurrentCharIndex; //현재 선택된 캐릭터 인덱스.
    public ObscuredInt _CurrentInventorySlotCount; //현재 인벤 최대갯수.

    public ObscuredLong _Coin; //코인갯수.
    public ObscuredLong _Cash; //캐쉬갯수.

    public MyLeagueData _MyLeagueData;
    public List<MessageData> _MessageList;
    public List<InventoryData> _Inventory; //아이템 목록
    public List<ObscuredString> _EquipHpPostionList; //장착된 물약 목록.
    public List<ObscuredString> _EquipSkillPotionList; //장착된 스킬물약 목록.
    public MyDeliveryData _MyDeliveryData;
    public ObscuredString _NewStageCode;
    public List<MyDungeonData> _ClearDungeonFloorIndex;
    public List<ObscuredInt> _ClearInfinityStageIndex; //인피니티 모드 Lv별 클리어 목록.
    /// <summary>
    /// Counter raised by RunUnityAdsTime up to a cap from the config; it is saved and restored with
    /// the profile, so a partly run count carries over between sessions.
    /// </summary>
    public ObscuredInt _UnityAdsTime = 0;

    public MyBlackSmith _MyBlackSmith;
    public MakeItemData _MakeItemData;

    public List<ObscuredString> _EquipmentBookList;
    public List<ObscuredString> _MonsterBookList;
    public List<MyAchievementData> _AchievementList;
    public List<ObscuredString> _EventCodeList;

    public MyQuestData _MyQuestData;

    /// <summary>
    /// Picks which of the two config caps RunUnityAdsTime counts toward; ResetDailyContents sets it
    /// back to false.
    /// </summary>
    public ObscuredBool _GetUnityAdsReward = false;
    public ObscuredBool _CloudSave = false;
    public ObscuredInt _BuyPackageCount = 0;
    public ObscuredInt _GachaPoint = 0;
    /// <summary>
    /// Holds a whole number of played minutes as decimal digits; CheckPlayTime reads it with
    /// long.Parse, so it must contain only digits or be empty.
    /// </summary>
    public ObscuredString _PlayTime = "0";
    public ObscuredBool _hasFreePet = false;//펫 무료 지급 여부 확인.

    public ObscuredFloat _PurchaseValue = 0f;

    void Awake()
    {
        // Keeps exactly one live profile across scenes: a second copy arriving with a new scene
        // removes itself, so its unloaded fields never replace the running data.
        if(Singleton != null) //이미 싱글톤 변수가 UserMgr의 인스턴스를 가지고 있는경우.
        {
            Destroy( _gameObject); //방금 AWake된 녀석을 삭제.
        }
        else
        {
            DontDestroyOnLoad(_gameObject); //Scene이 바뀔때 파괴되지 않음.
            Singleton = this; //처음 생성된 UserMgr의 인스턴스인 경우 싱글톤 변수에 대입.
        }
    }

    /// <summary>
    /// Static event raised after coins, cash, keys or level change; each call site checks for null
    /// because the event is null while nothing has subscribed.
    /// </summary>
    public delegate void TopInfoEventhandler();
    public static event TopInfoEventhandler ReloadTopInfo;




  

    void Start()
    {
        // The ad timer starts before LoadUserData, but its first increment happens on the first
        // resumption, after Start has finished, so it continues from the loaded _UnityAdsTime
        // value.
        StartCoroutine("RunUnityAdsTime");
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        // Both setup calls run before LoadUserData, so data built while loading characters, and
        // later AddExp calls, can rely on them.
        MyUtil.SetAllEquipmentList();
        MyUtil.SetMaxCharLv();
        LoadUserData();
        StartCoroutine("CheckPlayTime");
        GooglePlayLogin();
        // Raised only after loading so that subscribers draw the loaded coin and cash values
        // rather than the defaults.
        if(ReloadTopInfo != null) { ReloadTopInfo(); }
        // Registers OnInjectionDetected to run when the anti-cheat library reports a tampered
        // obscured value.
        ObscuredCheatingDetector.StartDetection(OnInjectionDetected);
        ShowNoticeUI();
    }

    void ShowNoticeUI()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the notice opens only when the stored
        // value is exactly 1.
        int _NewNotice = PlayerPrefs.GetInt("NewNotice");
        if(_NewNotice == 1)
        {
            SimpleScript.MakeObjectWithParent("UI/Lobby/NoticeUI", MyUtil.GetMainUI());
        }
    
    }

    void GooglePlayLogin()
    {
        // A missing key gives an empty string, which fails the comparison, so no connection is
        // attempted until a login type has been stored.
        string _Type = PlayerPrefs.GetString("LoginType");
        if(_Type.Equals("GooglePlay"))
        {
            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }

    IEnumerator RunUnityAdsTime()
    {
        // Both caps are read once when the coroutine starts; the config array must hold at least
        // two entries, and later config changes do not reach a running loop.
        int _FirstMaxTime = MyUtil.GetConfigDB()._UnityAdsTime[0];
        int _NextMaxTime = MyUtil.GetConfigDB()._UnityAdsTime[1];

        while (true)
        {
            int _MaxTime = 0;
            // Before the day's ad reward is taken the counter climbs toward the first cap,
            // afterwards toward the second. Example: with caps 300 and 600, a player who has taken
            // the reward needs about 600 real seconds of unpaused play from zero.
            if(_GetUnityAdsReward == false)
            {
                _MaxTime = _FirstMaxTime;
            }
            else
            {
                _MaxTime = _NextMaxTime;
            }
            
            // Stops rising at the cap and pauses while time is stopped; it never counts down, so
            // something outside this loop must lower it for a new wait.
            if (Time.timeScale > 0f && _MaxTime > _UnityAdsTime)
            {
                _UnityAdsTime++;
            }
            // Each tick waits Time.timeScale seconds of scaled time, which comes to about one real
            // second per tick at any scale above zero. At timeScale 0 the wait is zero, so the
            // loop runs every frame without raising the counter.
            yield return new WaitForSeconds(Time.timeScale);
        }

    }

    void OnInjectionDetected()
    {
        Debug.Log("Gotcha!");
        // Quits the application outright instead of trying to repair the altered value.
        Application.Quit();
    }

    public void GCCollect()
    {
        System.GC.Collect();
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the null check is what stops a new
        // GameOffUI from being created each frame, provided the created UI sets
        // GameOffUI.SingleTon.
        if(Input.GetKey(KeyCode.Escape))
        {
            if(GameOffUI.SingleTon == null)
            {
                SimpleScript.MakeObjectWithParent("UI/GameOffUI", MyUtil.GetMainUI());
            }
            
        }
    }

    // 게임데이터를 JSON 문자열로 만들어서 리턴.
    public void SaveUserData()
    {
        // LoadUserData reads the same key and runs the reverse steps, decrypting with MyEncrypt
        // and then parsing the JSON, so the key name and the pair of encryption calls must stay
        // matched.
        ObscuredPrefs.SetString("UserData", MyEncrypt.Encrypt(GetUserDataString()));
    }

    public string GetUserDataString()
    {
        // Each obscured value is copied into the plain SaveUserData record through its implicit
        // conversion, and nested objects supply plain Decryption copies, so JSON never holds
        // obscured internals. Every list and nested object must be non-null here, or the copy
        // throws.
        SaveUserData _SaveData = new SaveUserData();
        _SaveData._CountryCode = _CountryCode;
        _SaveData._StartTime = _StartTime;
        _SaveData._Nick = _Nick;
        _SaveData._UniqueId = _UniqueId;
        _SaveData._CurrentCharIndex = _CurrentCharIndex;
        _SaveData._CurrentInventorySlotCount = _CurrentInventorySlotCount;

        // New lists are built rather than reusing the live ones, so the record handed to the
        // serializer never shares lists with the running profile.
        _SaveData._CharList = new List<CharData.Decryption>();
        for (int i = 0; i < _CharList.Count; i++)
        {
            _SaveData._CharList.Add(_CharList[i].GetDecryption());
        }

        _SaveData._Coin = _Coin;
        _SaveData._Cash = _Cash;

        _SaveData._MessageList = new List<MessageData.Decryption>();
        for (int i = 0; i < _MessageList.Count; i++)
        {
            _SaveData._MessageList.Add(_MessageList[i].GetDectryption());
        }

        _SaveData._Inventory = new List<InventoryData.Decryption>();
        for(int i=0;i<_Inventory.Count;i++)
        {
            _SaveData._Inventory.Add(_Inventory[i].GetDectryption());
        }

        _SaveData._EquipPostionList = new List<string>();
        for(int i=0;i<_EquipHpPostionList.Count;i++)
        {
            _SaveData._EquipPostionList.Add(_EquipHpPostionList[i]);
        }

        _SaveData._EquipSkillPotionList = new List<string>();
        for (int i = 0; i < _EquipSkillPotionList.Count; i++)
        {
            _SaveData._EquipSkillPotionList.Add(_EquipSkillPotionList[i]);
        }

        _SaveData._MyDeliveryData = _MyDeliveryData.GetDectryption();
        _SaveData._MyBlackSmith = _MyBlackSmith.GetDectryption();

        _SaveData._OpenStageList = new List<string>();
        for (int i = 0; i < _OpenStageList.Count; i++)
        {
            _SaveData._OpenStageList.Add(_OpenStageList[i]);
        }
        _SaveData._NewStageCode = _NewStageCode;

        _SaveData._MakeItemData = _MakeItemData.GetDectryption();
        _SaveData._ClearDungeonFloorIndex = new List<MyDungeonData.Decryption>();
        for (int i = 0; i < _ClearDungeonFloorIndex.Count; i++)
        {
            _SaveData._ClearDungeonFloorIndex.Add(_ClearDungeonFloorIndex[i].GetDectryption());
        }

        _SaveData._EquipmentBookList = new List<string>();
        for (int i = 0; i < _EquipmentBookList.Count; i++)
        {
            _SaveData._EquipmentBookList.Add(_EquipmentBookList[i]);
        }

        _SaveData._MonsterBookList = new List<string>();
        for (int i = 0; i < _MonsterBookList.Count; i++)
        {
            _SaveData._MonsterBookList.Add(_MonsterBookList[i]);
        }
        _SaveData._AchievementList = new List<MyAchievementData.Decryption>();
        for (int i = 0; i < _AchievementList.Count; i++)
        {
            _SaveData._AchievementList.Add(_AchievementList[i].GetDectryption());
        }
        _SaveData._EventCodeList = new List<string>();
        for (int i = 0; i < _EventCodeList.Count; i++)
        {
            _SaveData._EventCodeList.Add(_EventCodeList[i]);
        }

        _SaveData._ClearInfinityStageIndex = new List<int>();
        for (int i = 0; i < _ClearInfinityStageIndex.Count; i++)
        {
            _SaveData._ClearInfinityStageIndex.Add(_ClearInfinityStageIndex[i]);
        }

        _SaveData._MyQuestData = _MyQuestData.GetDectryption();
        _SaveData._MyLeagueData = _MyLeagueData.GetDectryption();
        _SaveData._GetUnityAdsReward = _GetUnityAdsReward;
        _SaveData._UnityAdsTime = _UnityAdsTime;
        _SaveData._CloudSave = _CloudSave;
        _SaveData._BuyPackageCount = _BuyPackageCount;
        _SaveData._GachaPoint = _GachaPoint;
        _SaveData._PlayTime = _PlayTime;
        _SaveData._hasFreePet = _hasFreePet;
        _SaveData._PurchaseValue = _PurchaseValue;

        // JsonFx writes the record's public fields; SetUserDataFromString needs the same
        // SaveUserData shape to read it back.
        return JsonWriter.Serialize(_SaveData);
        
    }

    public void LoadUserData()
    {
        string _DataStr = ObscuredPrefs.GetString("UserData");
        // An empty value means nothing has been saved yet: the fields keep their inspector or
        // default values, and no block check is made.
        if(_DataStr == string.Empty)
        {
            print("저장된 데이터가 없습니다.");
            
            return;
        }
        SetUserDataFromString(MyEncrypt.Decrypt(_DataStr));
        // The block check starts only after a successful load, since it posts the _UniqueId that
        // the load just restored.
        StartCoroutine("CheckServer");

    }

    
    IEnumerator CheckServer()
    {
        string _Url = "https://game-server.example/IB/Check_Block_01.php";  //실서버
        WWWForm _wwwForm_A = new WWWForm();
        // Reads the id through Singleton, which is this same instance once Awake has run.
        _wwwForm_A.AddField("uniqueID", Singleton._UniqueId);
        WWW _www_A = new WWW(_Url, _wwwForm_A);
        yield return _www_A;
        // A network error or any reply other than "1" leaves the player unblocked; Trim removes
        // surrounding whitespace and line breaks from the reply before comparing.
        if(_www_A.error == null)
        {
            string _Result = _www_A.text;
            _Result = _Result.Trim();
            if(_Result.Equals("1")) //차단된 유저인
            {
                SimpleScript.MakeObjectWithParent("UI/BlockUI", MyUtil.GetMainUI());
            }
        }
    }

    public void SetUserDataFromString(string UserDataString)
    {
        // Restores every field from a SaveUserData record, the reverse of GetUserDataString. Lists
        // are cleared and refilled in place rather than replaced, so any other reference to these
        // lists sees the new contents.
        SaveUserData _SaveData = JsonReader.Deserialize<SaveUserData>(UserDataString);
        _CountryCode = _SaveData._CountryCode;
        _StartTime = _SaveData._StartTime;
        _Nick = _SaveData._Nick;
        _UniqueId = _SaveData._UniqueId;
        _CurrentCharIndex = _SaveData._CurrentCharIndex;
        _CurrentInventorySlotCount = _SaveData._CurrentInventorySlotCount;
        _Coin = _SaveData._Coin;
        _Cash = _SaveData._Cash;

        _MessageList.Clear();
        for(int i=0;i<_SaveData._MessageList.Count;i++)
        {
            _MessageList.Add(_SaveData._MessageList[i].GetEncryption());
        }

        _Inventory.Clear();
        for(int i=0;i<_SaveData._Inventory.Count;i++)
        {
            _Inventory.Add(_SaveData._Inventory[i].GetEncryption());
        }
        _CharList.Clear();
        for (int i = 0; i < _SaveData._CharList.Count; i++)
        {
            CharData _Character = new CharData();
            _Character = _SaveData._CharList[i].GetEncryption();
            // A character's stat code comes from its position in the saved list plus its level.
            // Example: the first entry (i = 0) at level 12 gives "Char_01_Lv12", so the saved
            // order of characters decides which stats each one gets.
            string _Code = "Char_" + (i + 1).ToString("00") + "_Lv" +_Character._Level;
            MyUtil.SetCharStat(_Character, _Code); //캐릭터 스탯 조회
            _CharList.Add(_Character);
        }

        _EquipHpPostionList.Clear();
        for(int i=0;i< _SaveData._EquipPostionList.Count;i++)
        {
            _EquipHpPostionList.Add(_SaveData._EquipPostionList[i]);
        }

        _EquipSkillPotionList.Clear();
        for (int i = 0; i < _SaveData._EquipSkillPotionList.Count; i++)
        {
            _EquipSkillPotionList.Add(_SaveData._EquipSkillPotionList[i]);
        }

        _MyDeliveryData = _SaveData._MyDeliveryData.GetEncryption();

        _MyBlackSmith = _SaveData._MyBlackSmith.GetEncryption();

        _OpenStageList.Clear();
        for(int i = 0; i < _SaveData._OpenStageList.Count; i ++)
        {
            _OpenStageList.Add(_SaveData._OpenStageList[i]);
        }
        // A save without this field keeps the value already in _NewStageCode instead of
        // overwriting it with null.
        if(_SaveData._NewStageCode != null)
        {
            _NewStageCode = _SaveData._NewStageCode;
        }
      

        _MakeItemData = _SaveData._MakeItemData.GetEncryption();
        _ClearDungeonFloorIndex.Clear();
        for (int i = 0; i < _SaveData._ClearDungeonFloorIndex.Count; i++)
        {
            _ClearDungeonFloorIndex.Add(_SaveData._ClearDungeonFloorIndex[i].GetEncryption());
        }

        _EquipmentBookList.Clear();
        for (int i = 0; i < _SaveData._EquipmentBookList.Count; i++)
        {
            _EquipmentBookList.Add(_SaveData._EquipmentBookList[i]);
        }

        _MonsterBookList.Clear();
        for (int i = 0; i < _SaveData._MonsterBookList.Count; i++)
        {
            _MonsterBookList.Add(_SaveData._MonsterBookList[i]);
        }

        _AchievementList.Clear();
        for (int i = 0; i < _SaveData._AchievementList.Count; i++)
        {
            _AchievementList.Add(_SaveData._AchievementList[i].GetEncryption());
        }
        _EventCodeList.Clear();
        for (int i = 0; i < _SaveData._EventCodeList.Count; i++)
        {
            _EventCodeList.Add(_SaveData._EventCodeList[i]);
        }

        _MyQuestData = _SaveData._MyQuestData.GetEncryption();

        _ClearInfinityStageIndex.Clear();

        for (int i = 0; i < _SaveData._ClearInfinityStageIndex.Count; i++)
        {
            // The explicit cast wraps each plain saved int back into an ObscuredInt.
            _ClearInfinityStageIndex.Add((ObscuredInt)_SaveData._ClearInfinityStageIndex[i]);
        }
        _MyLeagueData = _SaveData._MyLeagueData.GetEncryption();
        _GetUnityAdsReward = _SaveData._GetUnityAdsReward;
        _UnityAdsTime = _SaveData._UnityAdsTime;
        _CloudSave = _SaveData._CloudSave;
        _BuyPackageCount = _SaveData._BuyPackageCount;
        _GachaPoint = _SaveData._GachaPoint;
        _PlayTime = _SaveData._PlayTime;
        _hasFreePet = _SaveData._hasFreePet;
        _PurchaseValue = _SaveData._PurchaseValue;
    }



    public bool SubCash(int Cash)
    {
        // When the balance is short, nothing is deducted: a shop prompt for crystals opens and
        // false is returned. Example: with 40 cash, SubCash(50) opens the prompt and leaves 40.
        if (_Cash < Cash)
        {
            GameObject _Obj = SimpleScript.MakeObjectWithParent("UI/GotoShopUI", MyUtil.GetMainUI());
            _Obj.GetComponent<GotoShopUI>().SetType(GotoShopType.Crystal);
            return false;
        }
        _Cash -= Cash;
        if(ReloadTopInfo != null) { ReloadTopInfo(); }
        // The spend is written to storage at once, so it is kept even if the app closes before any
        // other save.
        this.SaveUserData();
        return true;
    }


    /// <summary>
    /// Same check and prompt as SubCash but for coins; unlike SubCash it does not call
    /// SaveUserData, so the deduction reaches storage only at a later save.
    /// </summary>
    public bool SubCoin(int Coin)
    {
        if(_Coin < Coin) //부족하다.
        {
            GameObject _ShopUI = SimpleScript.MakeObjectWithParent("UI/GotoShopUI", MyUtil.GetMainUI());
            GotoShopUI _GotoUI = _ShopUI.GetComponent<GotoShopUI>();
            _GotoUI.SetType(GotoShopType.Coin);
            return false;
        }
        _Coin -= Coin;
        if(ReloadTopInfo != null) { ReloadTopInfo();}
        return true;
    }

    /// <summary>
    /// Same as SubCoin without the shop prompt, for callers that handle a shortfall themselves.
    /// </summary>
    public bool SubCoinNoUI(int Coin)
    {
        if (_Coin < Coin) //부족하다.
        {
            return false;
        }
        _Coin -= Coin;
        if (ReloadTopInfo != null) { ReloadTopInfo(); }
        return true;
    }



    public void AddAutoPlayKey(int AutoPlayKey)
    {
        Singleton.AddItemToInventory("Item_000510", AutoPlayKey);
        if (ReloadTopInfo != null) { ReloadTopInfo(); }
    }

    public bool SubKey(int Key)
    {
        // The count comes from the whole inventory, while RemoveItem by code subtracts only from
        // the first stack with that code.
        int _itemCount = MyUtil.GetItemCountFromInventory("Item_000500");
        if (_itemCount < Key)
        {
            return false;
        }
        else
        {
            Singleton.RemoveItem("Item_000500", Key);
            // The quest check runs only after a successful removal; a shortfall changes nothing
            // and returns false.
            MyUtil.CheckQuestCode(MyQuestCode.Use_Key_01);
            return true;
        }
    }

    public void AddKey(int Key)
    {
        Singleton.AddItemToInventory("Item_000500", Key);
        if (ReloadTopInfo != null) { ReloadTopInfo(); }
    }


    public void AddCoin(int Coin)
    {
        _Coin += Coin;
        //업적관련 코드
        //+_Coin으로 올라가는 코인
        MyUtil.AddAchievementAchievement_10(Coin);
        if (ReloadTopInfo != null) { ReloadTopInfo(); }
    }

    public void AddCash(int Cash)
    {
        _Cash += Cash;
        if (ReloadTopInfo != null) { ReloadTopInfo(); }
    }

    public void LoadTopInfo()
    {
        if(ReloadTopInfo != null) { ReloadTopInfo(); }
    }

    public bool AddExp(int Exp) //Exp 경험치가 추가된 후 레벨업 했다면 true 리턴. 아니라면 false 리턴.
    {
        // No experience is granted at or above the max level, so it cannot pile up past the cap.
        // The loop checks the level again on each pass, so it never raises the level past
        // _MaxCharLv.
        if(MyUtil.GetCurrentCharData()._Level >= _MaxCharLv)
        {
            return false;
        }

        bool _LevelUp = false;
        MyUtil.GetCurrentCharData()._Exp += Exp;
        while (true)
        {
            

            // Re-reads the current character on each pass and carries leftover experience into the
            // next level. Example: level 5 with 90 of 100 gains 250, giving 340; if each max stays
            // 100, passes leave 240 at level 6, 140 at level 7 and 40 at level 8, then stop and
            // return true.
            CharData _Char = MyUtil.GetCurrentCharData();
            if (_Char._Level >= _MaxCharLv) { break; }
            int _MaxExp = MyUtil.GetCurrentMaxExp();
            if(_Char._Exp>= _MaxExp)
            {
                _Char._Exp = MyUtil.GetCurrentCharData()._Exp - _MaxExp;
                _Char._Level += 1;
                _LevelUp = true;
            }
            else { break; }
        }
        // Stats are reloaded even when no level was gained, so the caller sees the new experience
        // reflected.
        MyUtil.ReloadCharStat();
        return _LevelUp;

    }


    //게임 내에서 광고보기로 체력감소 해결시 사용.
    public void FullChargeHp()
    {
        // Stats are reloaded first so that GetMaxHP reads each character's current maximum before
        // every character's HP is set to it.
        MyUtil.ReloadCharStat();
        int count = UserMgr.Singleton._CharList.Count;
        for(int i = 0; i < count; i ++)
        {
            CharData _Char = UserMgr.Singleton._CharList[i];
            _Char._HP = MyUtil.GetMaxHP(_Char);
        }
    }

    public ItemData AddItemToMessage(string ItemCode, int Count)
    {
        ItemData _Item = MyUtil.MakeNewItemData(ItemCode);
        // The icon count is refreshed here before the message exists and again inside the overload
        // after it is added.
        if (MessageIcon.Singleton != null)
        {
            MessageIcon.Singleton.ReloadMessageCount();
        }
        return AddItemToMessage(_Item, Count);

    }


    //아이템을 메세지함에 추가.
    public ItemData AddItemToMessage(ItemData ItemData, int Count) 
    {
        // Messages have no capacity limit, unlike the inventory, so this always succeeds and
        // returns the same ItemData it was given.
        MessageData _Data = new MessageData();
        _Data._ItemData = ItemData;
        _Data._Type = MessageDataType.Item;
        _Data._Count = Count;

        _MessageList.Add(_Data);
        if(MessageIcon.Singleton != null)
        {
            MessageIcon.Singleton.ReloadMessageCount();
        }
        return _Data._ItemData;
    }



    //아이템을 인벤토리에 추가.
    public ItemData AddItemToInventory(string ItemCode, int Count)
    {
        // An item code missing from the item table returns null and leaves the inventory
        // unchanged.
        Item_DbRow _Row = G2U._Item_DB.GetRow(ItemCode);
        if(_Row == null)
        {
            Debug.Log("존재하지 않는 아이템입니다.");
            return null;
        }
        ItemData _ItemData = MyUtil.MakeNewItemData(ItemCode);

        return AddItemToInventory(_ItemData, Count);
    }

    //장비 아이템 추가시 유니크 아이디 반환.
    public int GetUniqueIDAddItemToInventory(ItemData ItemData, int Count)
    {
        // Follows the same rules as AddItemToInventory(ItemData, int) but returns the unique id of
        // the entry that was filled or created, and -1 for a count of 0 or a full inventory.
        if (Count == 0)
        {
            Debug.Log("[ItemCode : " + ItemData._ItemCode + "] 아이템 0개를 추가할수 없습니다.");
            return -1; //아이템 추가 실패
        }

        string _ItemCode = ItemData._ItemCode;
        MyItemType _MyItemType = MyUtil.GetItemTypeWithItemCode(_ItemCode);
        if (_MyItemType == MyItemType.Weapon || _MyItemType == MyItemType.Shield || _MyItemType == MyItemType.Accessori) //장비류
        {
            // Equipment always takes a new slot holding exactly one piece, whatever Count is.
            // Example: Count 3 logs a message and still adds a single item.
            if (_Inventory.Count >= _CurrentInventorySlotCount)
            {
                return -1; //인벤에 공간 부족으로 실패.
            }
            if (Count > 1)
            {
                Debug.Log("[ItemCode : " + ItemData._ItemCode + "]장비 류는 1개만 추가 가능합니다.");
            }
            InventoryData _InvenData = new InventoryData();
            _InvenData._ItemData = ItemData;
            _InvenData._Count = 1;
            _InvenData._UniqueId = MyUtil.MakeUniqueItemId();
            _Inventory.Add(_InvenData);
            MyUtil.AddItemCodeInBook(ItemData._ItemCode);
            return _InvenData._UniqueId;
        }
        else
        {
            // Stackables merge into the first entry with the same code before the capacity check,
            // so a merge succeeds even when every slot is taken. The total is capped at
            // _MaxItemMergeCount: with a cap of 999, a stack of 990 plus 20 becomes 999.
            for (int i = 0; i < _Inventory.Count; i++)
            {
                if (_Inventory[i]._ItemData._ItemCode.Equals(_ItemCode))
                {
                    _Inventory[i]._Count += Count;
                    // The merge cap is applied here, but the extra cap for one code applied in the
                    // ItemData overload is not.
                    _Inventory[i]._Count = System.Math.Min(_Inventory[i]._Count, MyUtil.GetConfigDB()._MaxItemMergeCount);
                    print(_Inventory[i]._ItemData._ItemCode);
                    return _Inventory[i]._UniqueId;
                }
            }
            //기존에 인벤토리에 없던 아이템일경우.
            if (_Inventory.Count >= _CurrentInventorySlotCount)
            {
                return -1; //인벤에 공간 부족으로 실패.
            }
            InventoryData _NewInvenData = new InventoryData();
            _NewInvenData._ItemData = ItemData;
            _NewInvenData._Count += Count;
            _NewInvenData._UniqueId = MyUtil.MakeUniqueItemId();
            _Inventory.Add(_NewInvenData);


            return _NewInvenData._UniqueId; //실제 인벤토리에 추가된 아이템의 유니크 아이디를 반환.

        }

    }

    //Inventory가 최대 20칸이므로 Item을 추가할수 없는 경우가 있다.. 
    //모험의 경우는 아이템을 list에 저장할때 추가할수 없다면 보류해주거나 메세지함으로 넘겨준다.
    //얻은 아이템을 바로 인벤토리에 추가할때 
    //만약 인벤토리 꽉차있는 경우.
    //같은 id의 장비아이템 or 물약 or Etc 아이템이 있는경우 : Merge 처리, Merge 실패한경우 : null 리턴.
    //같은 id의 장비아이템 or 물약 or Etc 아이템이 없는경우 : null 리턴.
    public ItemData AddItemToInventory(ItemData ItemData, int Count)
    {
        // Returns the ItemData that was stored or merged into, or null when Count is 0 or no slot
        // is free.
        if (Count == 0)
        {
            Debug.Log("[ItemCode : " + ItemData._ItemCode + "] 아이템 0개를 추가할수 없습니다.");
            return null;
        }


        string _ItemCode = ItemData._ItemCode;
        MyItemType _MyItemType = MyUtil.GetItemTypeWithItemCode(_ItemCode);
        if(_MyItemType == MyItemType.Weapon || _MyItemType == MyItemType.Shield || _MyItemType == MyItemType.Accessori) //장비류
        {
            // Every equipment piece needs its own free slot; the check is inventory length against
            // _CurrentInventorySlotCount.
            if(_Inventory.Count >= _CurrentInventorySlotCount)
            {
                return null; //인벤에 공간 부족으로 실패.
            }
            if (Count > 1)
            {
                Debug.Log("[ItemCode : " + ItemData._ItemCode + "]장비 류는 1개만 추가 가능합니다.");
            }
            InventoryData _InvenData = new InventoryData();
            _InvenData._ItemData = ItemData;
            _InvenData._Count = 1;
            _InvenData._UniqueId = MyUtil.MakeUniqueItemId();
            _Inventory.Add(_InvenData);
            // Equipment is also recorded through MyUtil.AddItemCodeInBook; stackable items are not
            // recorded there by this method.
            MyUtil.AddItemCodeInBook(ItemData._ItemCode);
            return ItemData;
        }
        else
        {
            ItemData _Return = null;
            for (int i = 0; i < _Inventory.Count; i++)
            {
                if (_Inventory[i]._ItemData._ItemCode.Equals(_ItemCode))
                {
                    _Inventory[i]._Count += Count;
                    _Inventory[i]._Count = System.Math.Min(_Inventory[i]._Count , MyUtil.GetConfigDB()._MaxItemMergeCount);

                    _Return = _Inventory[i]._ItemData; //0개 일때도 리턴 됨.
                    // This one code gets a second, separate cap from _Max_BP_Count after the merge
                    // cap. Example: with a merge cap of 999 and _Max_BP_Count of 50, a stack of 45
                    // plus 10 ends at 50.
                    if(_Inventory[i]._ItemData._ItemCode.Equals("Item_000020")) //신성한 히포테일.
                    {
                        _Inventory[i]._Count = System.Math.Min(_Inventory[i]._Count, MyUtil.GetConfigDB()._Max_BP_Count); //히포테일.
                    }
                    return _Return;
                }
            }
            //기존에 인벤토리에 없던 아이템일경우.
            if(_Inventory.Count >= _CurrentInventorySlotCount)
            {
                return null; //인벤에 공간 부족으로 실패.
            }
            InventoryData _NewInvenData = new InventoryData();
            _NewInvenData._ItemData = ItemData;
            _NewInvenData._Count += Count;
            _NewInvenData._UniqueId = MyUtil.MakeUniqueItemId();
            _Inventory.Add(_NewInvenData);


            return _NewInvenData._ItemData; //실제 인벤토리에 추가된 ItemData를 반환. Merge된 상태!
        }

    }


    public void RemoveItem(int UniqueID)
    {
        RemoveItem(UniqueID, 1);
    }

    /// <summary>
    /// Acts only on the first entry whose unique id matches; an unknown id changes nothing.
    /// </summary>
    public void RemoveItem(int UniqueID, int Count)
    {
        for (int i = 0; i < _Inventory.Count; i++)
        {
            if (_Inventory[i]._UniqueId.Equals(UniqueID))
            {
                _Inventory[i]._Count -= Count;
                // An entry whose count reaches zero or below is removed whole; the break right
                // after keeps the loop from reading at an index that has shifted.
                if (_Inventory[i]._Count <= 0)
                {
                    _Inventory.Remove(_Inventory[i]);
                }
                break;
            }
        }
    }


    public void RemoveItem(string ItemCode)
    {
        RemoveItem(ItemCode, 1);
    }

    /// <summary>
    /// Matches by item code instead of unique id and changes only the first matching stack, so
    /// removing more than that stack holds does not reach other stacks of the same code.
    /// </summary>
    public void RemoveItem(string ItemCode, int Count)
    {
        for (int i = 0; i < _Inventory.Count; i++)
        {
            if (_Inventory[i]._ItemData._ItemCode.Equals(ItemCode))
            {

                _Inventory[i]._Count -= Count;
                if (_Inventory[i]._Count <= 0)
                {
                    _Inventory.Remove(_Inventory[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Only compares the balance; nothing is deducted and no UI opens.
    /// </summary>
    public bool CheckCoin(ObscuredInt Coin)
    {
        bool _Result = false;
        if(_Coin >= Coin)
        {
            _Result = true;
        }

        return _Result;
    }

    public bool CheckCash(ObscuredInt Cash)
    {
        bool _Result = false;
        if(_Cash >= Cash)
        {
            _Result = true;
        }

        return _Result;
    }

    IEnumerator CheckPlayTime()
    {
        int _TickCount = 0;
        // An empty saved value is turned into "0" so that long.Parse further down does not throw.
        if(Singleton._PlayTime.Equals(string.Empty))
        {
            Singleton._PlayTime = "0";
        }
        while (true)
        {
           
            yield return new WaitForSeconds(Time.timeScale);
            // A pass made while time is stopped does not count, so paused time is left out of the
            // played minutes.
            if (Time.timeScale > 0f)
                _TickCount++;
            // Sixty counted ticks of about one real second each add one minute to the stored
            // total. Example: "125" becomes "126".
            if (_TickCount >= 60)
            {
                long _PlayMinutes = long.Parse(Singleton._PlayTime);
                _PlayMinutes++;
                Singleton._PlayTime = _PlayMinutes.ToString();
                _TickCount = 0;
            }
        }
    }
    /// <summary>
    /// Resets the daily counters for ads, the blacksmith, league entries, dungeons, deliveries,
    /// quests and the free pet, then saves, so the reset survives a restart.
    /// </summary>
    public void ResetDailyContents()
    {
        print("하루가 지났습니다.");
        _GetUnityAdsReward = false; //유니티 광고 리워드 초기화.
        _MyBlackSmith._ResetMakeItemDataCount = 0; //구매했던 아이템 정보 초기화.
        // Free league entries are refilled from the config value, not set to zero like the other
        // counters.
        _MyLeagueData._FreeEnterCount =  MyUtil.GetConfigDB()._League_FreeEnter;
        _MyLeagueData._ResetFreeEnterCount = 0;
        MyUtil.ResetDungeonList(); //던전 일일 리스트 초기화.
        MyUtil.ResetDeliveryList(); //납품 일일 리스트 초기화..
        Singleton._MyDeliveryData._isDoneReward = false;
        Singleton._MyDeliveryData._ResetCount = 0; //새로 고침 횟수 초기화.

        _MyBlackSmith._Stamina = MyUtil.GetBlackSmithStamina();

        _MyQuestData._CompleteQuestCount = 0; //퀘스트 완료 횟수 초기화. 5회이후엔 최초 1회만 보상지급됨. 그 후에는 보상없음..

        

        MyUtil.ResetFreePet(); // 펫 리셋.
        // Runs before the save, so the package prompt can open as part of the daily reset.
        CheckMonthPackage(); //월간 패키지 대상인지 확인.
        this.SaveUserData();

    }


    void CheckMonthPackage()
    {
        // Opens the monthly package UI at most once, for the first event code that contains
        // "month_package"; with no matching code nothing happens.
        for(int i = 0; i < Singleton._EventCodeList.Count; i ++)
        {
            string _Code = Singleton._EventCodeList[i];
            //월간 패키지 대상에 포함되었으면 월간패키지 표시.
            if (SimpleScript.FindString(_Code, "month_package"))
            {
                SimpleScript.MakeObjectWithParent("UI/Lobby/MonthPackageUI", MyUtil.GetMainUI());
                break;
            }

        }

      
    }

}
