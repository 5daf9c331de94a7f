/*
 * Runs one gacha draw. StartGacha starts the timed animation coroutine, and in the same call it
 * draws the items, adds them to the player's messages, saves and lays their icons into the hole
 * grid. About 9.3 seconds later the coroutine restores the button and face and opens the result UI
 * with the drawn list. A static reference set in Awake lets other UI reach this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaMainUI : MonoBehaviour {
	public static GachaMainUI Singleton = null;
	
	public GameObject _MainUI;
	public GameObject _MainBtn;
	public GameObject _GachaObj;
	public GameObject _ItemGridInHole;
	public GameObject _CharList;

	string _GachaBaseCode;

	/// <summary>
	/// Filled by MakeItemInHole and handed on by ShowResultUI, so it is built well before the
	/// coroutine reads it.
	/// </summary>
	List<ItemData> _Final_ItemDataList;

	public GameObject _GachaPointUI;

	void Awake()
	{
		Singleton = this;
	}

	// Use this for initialization
	void Start () {
		MyAudioMgr.instance.PlayMusic ("GachaBGM_01");

		SetMainBtn ();
	}

	public void ReloadGachaPointUI()
	{
		_GachaPointUI.GetComponent<GachaPointUI> ().ShowProgress ();
	}
	
	void SetMainBtn()
	{
		if (MyUtil.CheckNoAdMob ()) {
			// The button moves only when CheckNoAdMob is true; otherwise its scene position stays.
			_MainBtn.transform.localPosition = new Vector3 (0f, 20f, 0f);
		}
	}

	public void HideMainBtn()
	{
		_MainBtn.SetActive (false);
	}
	
	public void UnHideMainBtn()
	{
		_MainBtn.SetActive (true);
	}

	public void StartGacha(int Count)
	{
		SA.Analytics.Google.Manager.Client.SendEventHit ("Gacha", Count.ToString() + " Gacha", string.Empty, 1, false);
		StartCoroutine ("GachaStart");

		// Set before MakeItemInHole, which reads it to fetch the code and probability lists.
		_GachaBaseCode = "Gacha_01";
		
		// Item in Hole
		MakeItemInHole (Count);
	}
	
	void MakeItemInHole(int Count) //Hole outside
	{
		List<string> _Result_CodeList = SimpleScript.MyGachaSystem (MyUtil.GetGachaItemCodeList (_GachaBaseCode), 
		                                                  MyUtil.GetGachaItemProbabilityList (_GachaBaseCode), Count);

		_Final_ItemDataList = new List<ItemData> ();

		for (int i=0; i<_Result_CodeList.Count; i++) {
			string _ResultCode = _Result_CodeList[i];
			
			string _Range = MyUtil.GetConfigDB()._GachaEquipment_Range;
			// For example, a range value of 49 gives (49 + 1) * 0.01 = 0.5.
			float _Value = (SimpleScript.RangeConvertToValue(_Range) + 1f) * 0.01f;
			
			ItemData _NewItemData = MyUtil.MakeNewItemData(_ResultCode, _Value);
			_Final_ItemDataList.Add(_NewItemData);

			if((int)_NewItemData._Level >= 4)
			{
				_GachaObj.GetComponent<GachaEvent>().SetLight(2);
			}

			
			if(SimpleScript.FindString(_ResultCode, "Crystal"))
			{
				// The number after the first underscore decides the light: for example, Crystal_07
				// gives 7 % 4 = 3, which raises it to level 2.
				int CrystalEvIndex = int.Parse(_ResultCode.Split("_"[0])[1]);
				CrystalEvIndex = CrystalEvIndex % 4;
				if(CrystalEvIndex >= 3)
				{
					_GachaObj.GetComponent<GachaEvent>().SetLight(2);
				}
			} else
			{
				// Only non-crystal items get the full buff count.
				_NewItemData._BuffPoint = MyUtil.GetConfigDB()._MaxBuffCount;
			}


			UserMgr.Singleton.AddItemToMessage(_NewItemData, 1);
		}

		// Saved once, after all items are added.
		UserMgr.Singleton.SaveUserData ();
		
		NGUITools.DestroyChildren(_ItemGridInHole.transform);

		for (int i=0; i<_Final_ItemDataList.Count; i++) {
			GameObject _Icon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _ItemGridInHole);
			ItemIcon _IT = _Icon.GetComponent<ItemIcon>();
			_IT.SetItemIconWithItemData(MyItemIconType.Sprite, _Final_ItemDataList[i]);

			_IT.HideUnique();
			_IT.HideItemBackGround(); 
			_IT.HideAdditivePassiveIcon();
			_IT.HideBuffSprite();
		}

		_ItemGridInHole.GetComponent<UIGrid> ().Reposition ();
	}

	IEnumerator GachaStart()
	{
		HideMainBtn ();        

		_GachaObj.GetComponent<Animator>().Play ("Start");

		// The Start animation runs 6 s before the hole grid tweens in, then 3.3 s more before the
		// result.
		yield return new WaitForSeconds (6f);
		
		//ShowItemHole
		
		ShowItemHoleAni ();
		
		yield return new WaitForSeconds(3.3f);
		
		//GachaResult
		UnHideMainBtn ();

		_GachaObj.GetComponent<Animator>().Play ("None");

		ChangeFace (MyFaceState.Normal);

		ShowResultUI ();
	}

	void ShowResultUI()
	{
		// Puts back the light that MakeItemInHole may have raised to level 2.
		_GachaObj.GetComponent<GachaEvent>().SetLight(1);
		GameObject _UI = SimpleScript.MakeObjectWithParent ("UI/Gacha/GachaResultUI", Singleton._MainUI);
		_UI.GetComponent<GachaResultUI>().SetItemDataList (_Final_ItemDataList);

		SimpleScript.MakeObjectWithParent ("Effect/LobbyScene/WhiteEffect_01", _MainUI);

	}

	void ShowItemHoleAni()
	{
		TweenPosition _TP = _ItemGridInHole.GetComponent<TweenPosition> ();
		_TP.ResetToBeginning ();
		_TP.PlayForward ();
	}

	public void ChangeFace(MyFaceState sender)
	{
		// Applies to every Player component under _CharList.
		Player[] _Player = _CharList.GetComponentsInChildren<Player> ();
		for (int i=0; i<_Player.Length; i++)
			_Player [i].SetFace (sender);
	}
}
