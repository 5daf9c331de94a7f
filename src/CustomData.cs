using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CustomData : MonoBehaviour {
	
	public static ObscuredBool 			_NoBullet = false;						//탄창없이 사격
	
	public static ObscuredBool 			_AlwaysAutoPlay = false;				//항상 오토
	
	public static ObscuredBool 			_NoPurchase = false;					//결제 없이 바로 구매
	
	public static ObscuredBool 			_ClonePVP = false;						//두번째 캐릭터의 클론을 쓴다.
	
	public GameObject 					_CheatUI;
	
	//---------------------------------------------------------------------------
	
	//몹 데이터베이스 코드 (미니언_01_몹, 미니언_02_몹, 미니언_03_몹, 미니언_04_몹)
	//기본 = NormalMobDB
	//기본보스 = BossMobDB
	//기본서머너 = SummonerMobDB
	public ObscuredString				_CustomMobDBCode;
	
	//보스 패턴순서 (1~8까지 숫자는 MyUtil.GetConfigDB()의 Boss1Type~Boss8Type 순서) (쉼표는 없애서) (공백은 중복 쓰기 처럼보이지만 다른 보스 리스트)
	public List<string>					_CustomBossActionList;
	
	public static ObscuredString		_MobDBCode;
	
	public static List<string>			_BossActionList;
	
	[Header("(ex)1-1")]
	public ObscuredString				_CustomStageCode;	//스테이지 넘버
	
	public static ObscuredString		_StageCode;
	
	public static ObscuredBool			_UnLockMode;
	
	public static ObscuredBool			_HideTutorialMode;
	
	[Header("튜토리얼을 On/Off)")]
	public bool 						_HideTutorial;
	
	[Header("메뉴의 모든 메뉴를  On/Off)")]
	public bool 						_AllUnlockMode;

	[Header("치트 UI On/Off")]
	public bool 						_CheatUIOff = false;
	
	//치트UI 항목
	[Header("결제 없이 바로 구매")]	//결제가능 무조건 성공 인앱
	public bool 						NoPurchase;
	
	[Header("두번째 캐릭터의 클론이 PVP때 나온다.")]
	public bool 						ClonePVP = false;
	
	
	
	/// <summary>
	/// Inspector values are copied into statics so other classes can read them without a reference
	/// to this object.
	/// </summary>
	void Awake() {
		_HideTutorialMode = _HideTutorial;
		_UnLockMode = _AllUnlockMode;
		_MobDBCode = _CustomMobDBCode;
		// The list is assigned by reference, so the static and the inspector field share one list.
		_BossActionList = _CustomBossActionList;
		_StageCode = ConvertStageCode(_CustomStageCode);
		_NoPurchase = NoPurchase;
		// The cheat UI is shown when _CheatUIOff is true.
		_CheatUI.SetActive(_CheatUIOff);
		_ClonePVP = ClonePVP;
	}
	
	/// <summary>
	/// For example, "1-1" becomes "Stage_1_1_1"; empty stays empty, and a code without '-' throws.
	/// </summary>
	string ConvertStageCode(string Code) {
		if (Code.Equals(string.Empty)) {
			return string.Empty;
		} else {
			return "Stage_" + Code.Split(new char[] {'-'})[0] + "_" + Code.Split(new char[] {'-'})[1] + "_1";
		}
	}
}
