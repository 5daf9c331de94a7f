/*
 * Shows "+ amount" with group separators, then returns itself to the UI pool one second later.
 */
using UnityEngine;

public class GetCoinEffect : MyClass
{
	public UILabel _Label;

	void Awake()
	{
	}

	public void SetGetCoinEffect(int GetCoin)
	{
        _Label.text = "+ " + GetCoin.ToString("n0");
		
		Invoke ("Despawn", 1f);
	}

	void Despawn()
	{
		MainSceneMgr.Singleton._UIPool.Despawn (_transform);
	}
}
