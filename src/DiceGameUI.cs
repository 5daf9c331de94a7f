/*
 * Runs a higher-or-lower dice mini game in which the player bets whether their two-dice total will
 * beat a shown enemy total. GameStart rolls the enemy value and starts the spinning dice. A tap on
 * Up or Down rolls the player's value and CheckResult starts Draw, Win or Lose. Win adds a point,
 * claims the first reward slot and starts a new round. Lose ends the game, stores the local best
 * in PlayerPrefs, submits the score to the leaderboard and may post a new global best to the score
 * server. _Point carries across rounds until the scene is restarted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class DiceGameUI : MonoBehaviour {
	
	public GameObject[] _EnemyDice;
	public UILabel _EnemyDiceNumLabel;
	
	public GameObject[] _MyDice;
	public UILabel _MyDiceNumLabel;
	
	public GameObject _ResultObj;
	
	/// <summary>
	/// Both totals are held clamped to 2..20; _MyDiceValue is 0 between GameStart and the next tap.
	/// </summary>
	public ObscuredInt _EnemyDiceValue;
	public ObscuredInt _MyDiceValue;
	
	public GameObject _LockObj;
	
	/// <summary>
	/// True when the player bet that their total will be higher than the enemy's; CheckResult reads
	/// it.
	/// </summary>
	public bool _IsUp;
	
	public UILabel _PointLabel;
	public UILabel _LocalBestLabel;
	
	/// <summary>
	/// Copy of the stored "DiceGameBest" value read once in ShowLocalBestPoint; GameOver compares
	/// against it.
	/// </summary>
	int _LocalBestPoint;
	int _Point;
	/// <summary>
	/// Last known global record; stays null until GetBestPoint or SetBestPoint succeeds, and
	/// SetBestPoint then posts any score.
	/// </summary>
	BestMiniGamePoint _GlobalBest;
	
	public GameObject _RewardList;
	public GameObject _BestPointUI;
	public GameObject _GameOverUI;
	
	// Use this for initialization
	void Start () {
		transform.FindChild("UI/Wait").gameObject.SetActive(true);
		StartCoroutine("GetBestPoint");
		MakeRewardSlot();
		ShowLocalBestPoint();
		ShowPointLabel();
		GameStart();
	}
	
	/// <summary>
	/// Downloads the global best as JSON and fills the best-point panel. On a network error or a
	/// null deserialize result, the Loading child stays visible and _GlobalBest stays null.
	/// </summary>
	IEnumerator GetBestPoint() {
		
		_BestPointUI.transform.FindChild("Loading").gameObject.SetActive(true);
		
		string _URL = "https://minigame-scores.example/IB/TXT/DiceGame_Player.txt";
		WWW _www = new WWW(_URL);
		yield return _www;
		
		if(_www.error == null) {
			
			string _Text = _www.text;
			_Text = _Text.Trim();
			
			BestMiniGamePoint _BestMiniGamePoint = JsonFx.Json.JsonReader.Deserialize<BestMiniGamePoint>(_Text);
			if(_BestMiniGamePoint == null) yield break;
			_GlobalBest = _BestMiniGamePoint;
			_BestPointUI.transform.FindChild("Loading").gameObject.SetActive(false);
			_BestPointUI.transform.FindChild("UI").gameObject.SetActive(true);
			_BestPointUI.transform.FindChild("UI/Nick").GetComponent<UILabel>().text = _BestMiniGamePoint.Nick;
			_BestPointUI.transform.FindChild("UI/Point").GetComponent<UILabel>().text = _BestMiniGamePoint.Point.ToString("n0");
		}
	}
	
	/// <summary>
	/// Ties with the global best are still posted, since only a strictly lower score leaves early.
	/// </summary>
	IEnumerator SetBestPoint() {
		
		if(_GlobalBest != null && _Point < _GlobalBest.Point) yield break;
		BestMiniGamePoint _NewBest = new BestMiniGamePoint();
		_NewBest.Nick = UserMgr.Singleton._Nick;
		_NewBest.Point = _Point;
		_GameOverUI.transform.FindChild("WaitForServer").gameObject.SetActive(true);
		
		string _URL = "https://minigame-scores.example/IB/set_text.php"; 
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("file","TXT/DiceGame_Player.txt");
		_WwwForm.AddField("data", JsonFx.Json.JsonWriter.Serialize(_NewBest));
		
		WWW _www = new WWW(_URL, _WwwForm);
		yield return _www;
		
		_GameOverUI.transform.FindChild("WaitForServer").gameObject.SetActive(false);
		if(_www.error == null) {
			// _GlobalBest is updated only after the server call succeeds, so a failed post leaves
			// the old record in place.
			_GlobalBest = _NewBest;
			_BestPointUI.transform.FindChild("UI/Nick").GetComponent<UILabel>().text = UserMgr.Singleton._Nick;
			_BestPointUI.transform.FindChild("UI/Point").GetComponent<UILabel>().text = _Point.ToString("n0");
		}
	}
	
	/// <summary>
	/// On the first call it fills the list with 10 slots; each later call adds one slot to replace
	/// the one GetReward destroyed, so the list stays at 10. Reposition re-lays the grid so the new
	/// slot falls into place.
	/// </summary>
	void MakeRewardSlot() {
		
		if(_RewardList.transform.childCount == 0) {
			for(int i=0; i<10; ++i) 
				SimpleScript.MakeObjectWithParent("MiniGame/DiceGame/RewardItem", _RewardList);
		} else {
			SimpleScript.MakeObjectWithParent("MiniGame/DiceGame/RewardItem", _RewardList);
		}
		UIGrid _Grid = _RewardList.GetComponent<UIGrid>();
		_Grid.enabled = true;
		_Grid.Reposition();
	}
	
	void ShowLocalBestPoint() {
		
		_LocalBestPoint = PlayerPrefs.GetInt("DiceGameBest");
		_LocalBestLabel.text = _LocalBestPoint.ToString("n0");
	}
	
	public void TouchTryAgain() {
		
		MiniGameMgr.Singleton.Restart();
	}
	
	public void GotoLobby() {
		
		SimpleScript.LoadScene("LobbyScene");
	}
	
	void ShowPointLabel() {
		
		_PointLabel.text = _Point.ToString("n0");
	}
	
	/// <summary>
	/// Spins both enemy dice for 20 to 39 frames of 0.01–0.05 s, then shows a face pair summing to
	/// Total. _LockObj stays on for the whole animation.
	/// </summary>
	IEnumerator ShowEnemyDice(int Total) {
		
		_LockObj.SetActive(true);
		
		_EnemyDiceNumLabel.text = "??";
		// Total is clamped to 2..20, the range two faces of 1..10 can reach, so the search loop
		// below always ends.
		Total = Mathf.Max(Total, 2);
		Total = Mathf.Min(Total, 20);
		List<GameObject> _DiceA_List = GetNumList(_EnemyDice[0]);
		int _RollCount = Random.Range(20, 40);
		List<GameObject> _DiceB_List = GetNumList(_EnemyDice[1]);
		
		for(int i=0; i<_DiceA_List.Count; ++i) {
			_DiceA_List[i].SetActive(false);
		}
		
		for(int i=0; i<_DiceB_List.Count; ++i) {
			_DiceB_List[i].SetActive(false);
		}
		
		for(int i=0; i<_RollCount; ++i) {
			
			int _A_RandomIndex = Random.Range(0, _DiceA_List.Count - 1);
			_DiceA_List[_A_RandomIndex].SetActive(true);
			int _B_RandomIndex = Random.Range(0, _DiceB_List.Count - 1);
			_DiceB_List[_B_RandomIndex].SetActive(true);
			
			yield return new WaitForSeconds(Random.Range(0.01f, 0.05f));
			_DiceA_List[_A_RandomIndex].SetActive(false);
			_DiceB_List[_B_RandomIndex].SetActive(false);
		}
		
		// Draws face pairs until they sum to Total. For Total 2 only (1,1) of the 100 pairs fits,
		// so it takes about 100 tries on average. Face n is child n-1 of the dice's Num node, so
		// each dice needs at least 10 face children.
		while(true) {
			
			int A = Random.Range(0, 10) + 1;
			int B = Random.Range(0, 10) + 1;
			
			if(A + B == Total) {
				_DiceA_List[A-1].SetActive(true);
				_DiceB_List[B-1].SetActive(true);
				break;
			}
		}
		
		_EnemyDiceNumLabel.text = Total.ToString("n0");
		
		_LockObj.SetActive(false);
	}
	
	/// <summary>
	/// Stops the RollingMyDice spin first, because both coroutines toggle the same face objects.
	/// _LockObj is set here and cleared only when the next ShowEnemyDice finishes.
	/// </summary>
	IEnumerator ShowMyDice(int Total) {
		
		_LockObj.SetActive(true);
		StopCoroutine("RollingMyDice");
		Total = Mathf.Max(Total, 2);
		Total = Mathf.Min(Total, 20);
		
		List<GameObject> _DiceA_List = GetNumList(_MyDice[0]);
		List<GameObject> _DiceB_List = GetNumList(_MyDice[1]);
		
		for(int i=0; i<_DiceA_List.Count; ++i) {
			_DiceA_List[i].SetActive(false);
		}
		
		for(int i=0; i<_DiceB_List.Count; ++i) {
			_DiceB_List[i].SetActive(false);
		}
		
		while(true) {
			
			int A = Random.Range(0, 10) + 1;
			int B = Random.Range(0, 10) + 1;
			
			if(A + B == Total) {
				_DiceA_List[A-1].SetActive(true);
				_DiceB_List[B-1].SetActive(true);
				break;
			}
		}
		
		_MyDiceNumLabel.text = Total.ToString("n0");
		
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Spins the player's dice without end until ShowMyDice stops this coroutine by name.
	/// </summary>
	IEnumerator RollingMyDice() {
		
		_MyDiceNumLabel.text = "??";
		
		List<GameObject> _DiceA_List = GetNumList(_MyDice[0]);
		List<GameObject> _DiceB_List = GetNumList(_MyDice[1]);
		
		for(int i=0; i<_DiceA_List.Count; ++i) {
			_DiceA_List[i].SetActive(false);
		}
		
		for(int i=0; i<_DiceB_List.Count; ++i) {
			_DiceB_List[i].SetActive(false);
		}
		
		while(true) {
			
			int _A_RandomIndex = Random.Range(0, _DiceA_List.Count - 1);
			_DiceA_List[_A_RandomIndex].SetActive(true);
			
			int _B_RandomIndex = Random.Range(0, _DiceB_List.Count - 1);
			_DiceB_List[_B_RandomIndex].SetActive(true);
			
			yield return new WaitForSeconds(Random.Range(0.01f, 0.05f));
			_DiceA_List[_A_RandomIndex].SetActive(false);
			_DiceB_List[_B_RandomIndex].SetActive(false);
		}
	}
	
	/// <summary>
	/// Claims the first slot in the list. Its reward code is the name of the active child under
	/// Item; if several are active, the last one wins.
	/// </summary>
	IEnumerator GetReward() {
		
		Transform _FirstReward = _RewardList.transform.GetChild(0);
		Transform _Item = _FirstReward.FindChild("Item");
		
		string _RewardCode = string.Empty;
		for(int i=0; i<_Item.childCount; ++i) {
			GameObject _ItemObj = _Item.GetChild(i).gameObject;
			if(_ItemObj.activeSelf)
				_RewardCode = _ItemObj.name;
		}
		
		if(_RewardCode.Equals("Coin")) {
			// Coin labels read like "X100": removing "X" leaves 100 for int.Parse.
			string _Temp = _FirstReward.GetComponentInChildren<UILabel>().text;
			_Temp = _Temp.Replace("X", string.Empty);
			int _GetCoin = int.Parse(_Temp);
			UserMgr.Singleton.AddCoin(_GetCoin);
		} else if(_RewardCode.Equals("Cash")) {
			// Counts Cash won this session; RewardItem and Ground read it to stop offering Cash
			// after three.
			MiniGameMgr._GetCash += 1;
			UserMgr.Singleton.AddCash(1);
		} else if(_RewardCode.Equals("AutoKey")) {
			UserMgr.Singleton.AddAutoPlayKey(1);
		} else if(_RewardCode.Equals("BP")) {
			UserMgr.Singleton.AddItemToInventory("Item_000020", 1);
		} else if(_RewardCode.Equals("Item_000031")) {
			UserMgr.Singleton.AddItemToInventory("Item_000031", 1);
		}
		
		_Item.GetComponent<Animator>().enabled = true;
		
		MyAudioMgr.instance.PlaySound("GetCoin");
		yield return new WaitForSeconds(1);
		// The 1 s wait lets the pickup animation and sound play before the slot is removed and
		// replaced.
		Destroy(_FirstReward.gameObject);
		
		MakeRewardSlot();
	}
	
	public void TouchBtn(GameObject sender) {
		
		if(sender.name.Equals("Up")) {
			_ResultObj.transform.GetChild(0).gameObject.SetActive(true);
			_ResultObj.transform.GetChild(1).gameObject.SetActive(false);
			_IsUp = true;
		} else {
			_ResultObj.transform.GetChild(0).gameObject.SetActive(false);
			_ResultObj.transform.GetChild(1).gameObject.SetActive(true);
			_IsUp = false;
		}
		
		// The normal roll is uniform 1..20.
		_MyDiceValue = Random.Range(0, 20) + 1;
		// With 1 in 50 odds the value is forced against the bet. With Up and an enemy value of 10,
		// Range(0,10) gives 0..9, a loss, or 2 after clamping. With Down and 10, Range(10,20)
		// gives 10..19, a draw at 10 and otherwise a loss.
		if(Random.Range(0, 50) == 0) {
			
			if(_IsUp) {
				_MyDiceValue = Random.Range(0, _EnemyDiceValue);				
			} else {
				_MyDiceValue = Random.Range(_EnemyDiceValue, _EnemyDiceValue*2);
			}
			print("Do");
		}
		
		_MyDiceValue = Mathf.Clamp(_MyDiceValue, 2, 20);
		// The result is decided right away by CheckResult while ShowMyDice is still animating. The
		// outcome coroutines wait so the faces settle before the next round or game over.
		StartCoroutine("ShowMyDice", (int)_MyDiceValue);
		CheckResult();
	}
	
	/// <summary>
	/// Equal totals are a draw with no point change. With Up, a higher player total wins; with
	/// Down, a lower one wins.
	/// </summary>
	void CheckResult() {
		
		if(_EnemyDiceValue == _MyDiceValue) {
			StartCoroutine("Draw");
			return;
		}
		
		if(_IsUp) {
			if(_EnemyDiceValue < _MyDiceValue) {
				StartCoroutine("Win");
			} else if(_EnemyDiceValue > _MyDiceValue) {
				StartCoroutine("Lose");
			}
		} else {
			if(_EnemyDiceValue < _MyDiceValue) {
				StartCoroutine("Lose");
			} else if(_EnemyDiceValue > _MyDiceValue) {
				StartCoroutine("Win");
			}
		}
	}
	
	void GameStart() {
		
		_ResultObj.transform.GetChild(0).gameObject.SetActive(false);
		_ResultObj.transform.GetChild(1).gameObject.SetActive(false);
		
		// The enemy value is uniform 1..20, but with 1 in 5 odds it is replaced by 8..12 (the
		// integer max of 13 is exclusive). A 1 then becomes 2 through the clamp.
		_EnemyDiceValue = Random.Range(0, 20) + 1;
		
		if(Random.Range(0, 5) == 0) {
			_EnemyDiceValue = Random.Range(8, 13);
		}
		
		_EnemyDiceValue = Mathf.Clamp(_EnemyDiceValue, 2, 20);
		_MyDiceValue = 0;
		
		StartCoroutine("ShowEnemyDice", (int)_EnemyDiceValue);
		StartCoroutine("RollingMyDice");
	}
	
	IEnumerator Draw() {
		
		ShowPointLabel();
		yield return new WaitForSeconds(0.75f);
		GameStart();
	}
	
	IEnumerator Win() {
		
		_Point += 1;
		ShowPointLabel();
		StartCoroutine("GetReward");
		yield return new WaitForSeconds(2);
		GameStart();
	}
	
	IEnumerator Lose() {
		
		ShowPointLabel();		
		yield return new WaitForSeconds(1);
		GameOver();
	}
	
	/// <summary>
	/// Only a score above the value read at start is written to PlayerPrefs.
	/// </summary>
	void GameOver() {
		
		if(_LocalBestPoint < _Point) {
			PlayerPrefs.SetInt("DiceGameBest", _Point);
			_LocalBestLabel.text = _Point.ToString("n0");
		}
		
		GetComponent<MyLeaderBoard>().SetScore(_Point);
		StartCoroutine("SetBestPoint");
		
		_ResultObj.transform.GetChild(0).gameObject.SetActive(false);
		_ResultObj.transform.GetChild(1).gameObject.SetActive(false);
		
		_GameOverUI.SetActive(true);
		
		MyAudioMgr.instance.PlaySound("Err_01");
		UserMgr.Singleton.SaveUserData();
	}
	
	/// <summary>
	/// Returns the children of the dice's Num node in hierarchy order; list index i is the face for
	/// value i+1.
	/// </summary>
	List<GameObject> GetNumList(GameObject Dice) {
		
		Transform _NumParent = Dice.transform.FindChild("Num");
		List<GameObject> _NumList = new List<GameObject>();
		
		for(int i=0; i<_NumParent.childCount; ++i) {
			_NumList.Add(_NumParent.GetChild(i).gameObject);
		}
		
		return _NumList;
	}
}
