/*
 * Drives a boss health bar. ReloadHp sets the front bar and a rounded-up percent, then restarts a
 * coroutine that slides the back bar to match. SetBossHpUI must run first to supply the monster.
 */
using UnityEngine;
using System.Collections;

public class BossHpUI : MonoBehaviour 
{
	public UIProgressBar _ProgressBar;
	public UIProgressBar _BackProgressBar;
	public UILabel _NameLabel;
	public UILabel _ProgressLabel;
	public UILabel _HPLabel;
	Monster _Unit;
	
	void Start () 
	{
		
	}

	public void SetBossHpUI(Monster sender, string name)
	{
		_NameLabel.text = name;
		_Unit = sender;
	}
	
	public void ReloadHp()
	{
		_ProgressBar.value = (float)(int)_Unit._CharData._HP / MyUtil.GetMaxHP(_Unit._CharData);
		// Rounds up, so a bar value of 0.333 shows 34%.
		var Percent = (float)System.Math.Ceiling((_ProgressBar.value* 100));
		_ProgressLabel.text = Percent.ToString("0") + "%";
		StopCoroutine ("SetBack");
		StartCoroutine ("SetBack");
	}

	IEnumerator SetBack()
	{
		// The gap is fixed here, and ten 0.05 s steps close it in 0.5 s.
		float _Gap = _BackProgressBar.value - _ProgressBar.value;
		for (int i = 0; i < 10; i++) 
		{
			yield return new WaitForSeconds (0.05f);
			_BackProgressBar.value -= _Gap / 10;	
		}
		_BackProgressBar.value = _ProgressBar.value;
	}
}
