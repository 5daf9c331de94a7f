/*
 * Spawns a random number of pooled coins at this object's position over time, shares a coin value
 * among them, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CoinMaker : MyClass
{
	public Transform _CoinA;

	public void SetCoinMaker(int Coin, int CoinCount)
	{
		// The int overload of Random.Range excludes the max, so CoinCount 9 gives 3 to 8 coins and
		// CoinCount 0 gives none.
		int _RandomCount = Random.Range(CoinCount / 3, CoinCount);

		MyCoinData _CoinData;
		_CoinData._Coin = Coin;
		_CoinData._CoinCount = _RandomCount;

		StartCoroutine("MakeCoin", _CoinData);
	}
	
	IEnumerator MakeCoin(MyCoinData CoinData)
	{
		int i = 0;

		while(i < CoinData._CoinCount)
		{
			Transform _CoinObj;
			
			_CoinObj = MainSceneMgr.Singleton._Pool.Spawn(_CoinA);
			
			// A Coin of 100 over 7 coins gives 14 each; a share of 0 is raised to 1.
			int _GetCoin = CoinData._Coin / CoinData._CoinCount;
			_GetCoin = Mathf.Max(_GetCoin, 1);
			_CoinObj.GetComponent<Coin>().SetGetCoin(_GetCoin);
			_CoinObj.transform.position = _transform.position;

			yield return new WaitForSeconds(Random.Range(0.01f, 0.1f));
			
			i ++;
		}
		
		Destroy(this.gameObject);
	}
}
