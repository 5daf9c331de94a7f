/*
 * Pooled floating damage number. SetDamageLabel shows either the normal or the critical panel with
 * the tinted amount and hands the target to the screen-follow script. One second later the label
 * despawns to the UI pool.
 */
using UnityEngine;
using DG.Tweening;

public class DamageLabel : MyClass {
	public GameObject _Normal;
	public GameObject _Critical;
	public UILabel _NormalDamageLabel;
	public UILabel _CriticalDamageLabel;
	public UILabel _CriticalTitle;
	
	public SetWorldPostionToUIScreenScript SWPTUISS;

	void Start ()
	{
	}

	public void SetDamageLabel(int Damage, Color MyColor, GameObject Target)
	{
		SetDamageLabel (Damage, MyColor, Target, false);
	}

	public void SetDamageLabel(int Damage, Color MyColor, GameObject Target, bool Critical)
	{
		// Scale resets on each use because the pooled instance is reused between hits.
		_transform.localScale = Vector3.one;
		if (Critical == false) {
			_Normal.SetActive (true);
			_Critical.SetActive (false);
			// The n0 format adds group separators, so 12345 shows as "- 12,345" in an English
			// culture.
			_NormalDamageLabel.text = "- " + Damage.ToString ("n0");
			_NormalDamageLabel.color = MyColor;
		} else if(Critical == true){
			_Normal.SetActive (false);
			_Critical.SetActive (true);
			_CriticalDamageLabel.text = "- " + Damage.ToString ("n0");
			_CriticalDamageLabel.color = MyColor;
			_CriticalTitle.color = MyColor;
		}
		SWPTUISS.SetTarget (Target);

		Invoke ("Despawn", 1f);

	}

	void Despawn()
	{
		MainSceneMgr.Singleton._UIPool.Despawn (_transform);
	}
}
