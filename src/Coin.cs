/*
 * Implements a pooled coin pickup. SetGetCoin arms it with a value and starts a timer that blinks
 * it 10 times, for 1 second in total, before despawning it. After the jump lands, touching it with
 * the local player's character or a Coin-type pet grants the value, raised by the current
 * character's IncCoin passive. The _isDespawn guard makes Despawn run once per life.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Coin : JumpMoveItem {
	public float _HideCount;
	public Transform _CoinObj;
	public Transform _GetCoinEffect;
	public ObscuredInt _GetCoin = 0;
	public Transform _CoinInfo;
	bool _isDespawn;

	public void SetGetCoin(int Coin) {
		_isDespawn = false;
		_GetCoin = Coin;
		_CoinObj.gameObject.SetActive (true);
		StartCoroutine ("StartHideCoinCount");
	}

	IEnumerator StartHideCoinCount() {
		// Lifetime before blinking is random between 60% and 100% of _HideCount. For example, 10
		// gives 6 to 10 seconds.
		float _WaitTime = Random.Range (_HideCount * 0.6f , _HideCount);
		yield return new WaitForSeconds (_WaitTime);
		
		for (int i = 0; i < 10; i++) {
			_CoinObj.gameObject.SetActive (false);
			yield return new WaitForSeconds (0.05f);
			
			_CoinObj.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.05f);
		}
		Despawn ();
	}

	void OnTriggerStay(Collider sender) {
		if (!_JumpDone) {
			return;
		}
		if (sender.CompareTag("Character")) {
			Unit _SenderUnit = sender.GetComponent<BodyCollider>().GetUnitComponent();	
			// Only players and pets go on. Among players, only the local character (_MyChar)
			// collects; among pets, only Coin-type pets do.
			if (_SenderUnit._Type != MyCharType.Player && _SenderUnit._Type != MyCharType.Pet) {
				return;
			}
			if (_SenderUnit._Type == MyCharType.Player && MainSceneMgr.Singleton._MyChar != _SenderUnit._transform) {
				return;
			} 
			if (_SenderUnit._Type == MyCharType.Pet && ((Pet)_SenderUnit)._PetType != PetType.Coin) {
				return;
			}
			if (_SenderUnit._Type == MyCharType.Pet || MainSceneMgr.Singleton._MyChar == _SenderUnit._transform) {
				MyAudioMgr.instance.PlaySound("GetCoin");
				
				int _GainedCoin = ApplyIncCoinPassive(MyUtil.GetCurrentCharData(), this._GetCoin);

				UserMgr.Singleton.AddCoin(_GainedCoin);
				MainSceneMgr._GetCoin += _GainedCoin;

				Transform _CoinEffect = MainSceneMgr.Singleton._UIPool.Spawn(_GetCoinEffect);
				_CoinEffect.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_SenderUnit.gameObject);
				_CoinEffect.GetComponent<GetCoinEffect>().SetGetCoinEffect(_GainedCoin);
			}
			Despawn();
		}
	}

	/// <summary>
	/// The bonus is a percentage. For example, 100 coins with IncCoin 15 adds ConvertInt(15.0),
	/// giving 115. An IncCoin of 0 or less leaves the amount unchanged.
	/// </summary>
	int ApplyIncCoinPassive(CharData CharData, int GetCoin) {
		int _GetCount = GetCoin;
		if (CharData._PassiveData._IncCoin > 0) {
			_GetCount = _GetCount + SimpleScript.ConvertInt((_GetCount * (CharData._PassiveData._IncCoin * 0.01f)));
		}
		return _GetCount;
	}

	void Despawn() {
		if (_isDespawn) {
			return;
		}
		Vector3 _TempPos = _transform.position;
		// The coin is moved to y = -100, its _SC is disabled and its hide timer is stopped before
		// it returns to the pool.
		_TempPos.y = -100;
		_transform.position = _TempPos;
		_isDespawn = true;
		StopCoroutine ("StartHideCoinCount");
		_SC.enabled = false;
		MainSceneMgr.Singleton._Pool.Despawn (_transform);
	}
}
