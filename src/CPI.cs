/*
 * Fetches a list of app-install offers from a web endpoint, builds one slot per offer under a
 * grid, and reports an install back to the same endpoint. Start launches IE_GetList, which fills
 * cpi_list from JSON and then calls ShowAppList. CPI_Slot reaches this component through the
 * static Instance to call InstallApp. Awake must run first because it caches user_id and the grid
 * and loading objects that both coroutines and ShowAppList use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class CPI : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later instance returns early and leaves this pointing at the
    /// first one.
    /// </summary>
    private static CPI instance = null;



    public GameObject _SlotPrefab;
    private GameObject _Loading;

    public string my_Package_ID;
    /// <summary>
    /// Keeps its Inspector contents when the request fails or the JSON has no list, and ShowAppList
    /// still runs over it.
    /// </summary>
    public List<CPIData> cpi_list = new List<CPIData>();
    public string cpi_id;
    private string user_id;
    private string install_package_id;

    private GameObject _List;

    void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;

        user_id = (string)UserMgr.Singleton._UniqueId;
        _List = transform.FindChild("UI/List/Grid").gameObject;
        _Loading = transform.FindChild("Loading").gameObject;
    }

    public static CPI Instance
    {
        get
        {
            return instance;
        }
    }
    void Start()
    {

        StartCoroutine("IE_GetList");
    }
    IEnumerator IE_GetList()
    {
        _Loading.SetActive(true);
        string url = string.Format("http://offers.example/GetList.php?Type=GetList_V2&ID={0}&User={1}&MyPackage={2}", cpi_id, user_id,my_Package_ID);
        WWW www = new WWW(url);
        yield return www;

        // On an error or an empty body the existing cpi_list is kept, and ShowAppList runs either
        // way, which also hides the loading indicator.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
           CPIList p_info = JsonReader.Deserialize<CPIList>(www.text);
           if (p_info != null && p_info.list != null)
               cpi_list = p_info.list;
        }
        ShowAppList();
    }
    void ShowAppList()
    {
        for (int i = 0; i < cpi_list.Count; i++)
        {
            // Entries whose Result is 0 are skipped, and 0 is also the field default when the JSON
            // omits Result.
            if (cpi_list[i].Result == 0)
                continue;

            GameObject obj = Instantiate(_SlotPrefab) as GameObject;
            obj.transform.parent = _List.transform;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<CPI_Slot>().SetCPIData(cpi_list[i]);
        }
        // Runs once after every slot is parented, so the grid lays them all out together.
        _List.GetComponent<UIGrid>().Reposition();
        _Loading.SetActive(false);
    }
    public void DestroyUI()
    {
        Destroy(this.gameObject);
    }
    public void InstallApp(string Package)
    {
        StartCoroutine(IE_InstallApp(Package));
    }
    IEnumerator IE_InstallApp(string Package)
    {
		install_package_id = Package;
        string url = string.Format("http://offers.example/GetList.php?Type=SetPoint&ID={0}&MyPackage={1}&User={2}&Package={3}", cpi_id, my_Package_ID, user_id, install_package_id);
        WWW www = new WWW(url);
        
        yield return www;

        if (www.isDone)
        {
           RewardData p_info = JsonReader.Deserialize<RewardData>(www.text);
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            RewardData p_info = new RewardData();
            p_info.Success = false;
        }
    }
}
/// <summary>
/// Shape the GetList JSON is read into by JsonReader, matched by public field names.
/// </summary>
public class CPIList
{
    public List<CPIData> list;
}
public class CPIData
{
    public int Result = 0;
    public string AppName = string.Empty;
    public string Package = string.Empty;
    public string Icon = string.Empty;
    public string Featured = "0";
}
public class RewardData
{
    public int Result = 0;
    public bool Success = true;
    public string Package = string.Empty;
}
