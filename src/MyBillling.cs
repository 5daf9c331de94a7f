using UnityEngine;

/// <summary>
/// In-app purchases. The product id is the name of the shop slot that was tapped; when the store
/// answers paid, the slot's goods are granted: a PackageShopSlot gives its package, any other slot
/// (the crystal list of CoinCrystalShopUI) gives the crystals of its "Value" and "Bonus" labels.
/// </summary>
public class MyBillling : MonoBehaviour
{
    static MyBillling _Instance = null;

    public static MyBillling Singleton
    {
        get
        {
            if (_Instance == null)
            {
                GameObject _Obj = new GameObject("MyBillling");
                _Instance = _Obj.AddComponent<MyBillling>();
            }
            return _Instance;
        }
    }

    GameObject _Slot = null;

    void Awake()
    {
        if (_Instance != null && _Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _Instance = this;
        DontDestroyOnLoad(gameObject);
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
    }

    void OnDestroy()
    {
        if (_Instance == this)
        {
            AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
        }
    }

    public void purchase(string productId)
    {
        _Slot = FindSlot(productId);
        MyUtil.ShowInAppLoading();
        AndroidInAppPurchaseManager.Instance.Purchase(productId);
    }

    GameObject FindSlot(string productId)
    {
        Transform[] _List = MyUtil.GetMainUI().GetComponentsInChildren<Transform>();
        for (int i = 0; i < _List.Length; i++)
        {
            if (_List[i].name.Equals(productId))
            {
                return _List[i].gameObject;
            }
        }
        return null;
    }

    void OnProductPurchased(BillingResult result)
    {
        MyUtil.HideInAppLoading();

        GameObject _Obj = _Slot;
        _Slot = null;
        if (!result.IsSuccess || _Obj == null)
        {
            return;
        }

        PackageShopSlot _Package = _Obj.GetComponent<PackageShopSlot>();
        if (_Package != null)
        {
            MyUtil.AddPurchaseValue((string)_Package._Price);
            _Package.GetItem();
            SetActionAlarm(ActionAlarmType.Purchase_B, _Obj.name);
        }
        else
        {
            MyUtil.AddPurchaseValue(GetLabelText(_Obj, "Cost"));
            int _Crystal = GetLabelValue(_Obj, "Value") + GetLabelValue(_Obj, "Bonus");
            UserMgr.Singleton.AddCash(_Crystal);
            UserMgr.Singleton.SaveUserData();
            SetActionAlarm(ActionAlarmType.Purchase_A, _Crystal.ToString("n0"));
        }
    }

    string GetLabelText(GameObject Slot, string Name)
    {
        Transform _Label = Slot.transform.FindChild(Name);
        if (_Label == null)
        {
            return string.Empty;
        }
        return _Label.GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Reads a label such as "1,000" or "+ 200"; a blank label counts 0.
    /// </summary>
    int GetLabelValue(GameObject Slot, string Name)
    {
        string _Text = GetLabelText(Slot, Name);
        _Text = _Text.Replace(",", string.Empty).Replace("+", string.Empty).Replace(" ", string.Empty);
        int _Value = 0;
        int.TryParse(_Text, out _Value);
        return _Value;
    }

    /// <summary>
    /// Tells the other players about the purchase, where the scene has an action alarm.
    /// </summary>
    void SetActionAlarm(ActionAlarmType Type, string Value)
    {
        if (ActionAlarm.Singleton != null)
        {
            ActionAlarm.Singleton.SetActionAlarm(Type, Value);
        }
    }
}
