/*
 * Gives this object a speech bubble in the main UI that follows _TalkPos. It tilts the Char child
 * for a top view. When a player's body collider enters its trigger, it shows a random localized
 * line.
 */
using UnityEngine;

public class Elf_01 : MyClass
{
	public GameObject _TalkPos;
	public GameObject _TalkUI;
		
	void Start()
	{
		MakeTalkUI();
		SetTopViewAngle();
	}
	
	void MakeTalkUI()
	{
		_TalkUI = SimpleScript.MakeObjectWithParent("UI/TalkUI", MyUtil.GetMainUI());
		_TalkUI.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_TalkPos);
	}
	
	void SetTopViewAngle()
	{
		Transform _CharPos = _transform.FindChild("Char");
		_CharPos.transform.localEulerAngles = new Vector3(-45, 0, 0);
		Vector3 _Scale = _CharPos.transform.localScale;
		// A z scale of 1 becomes 1.5.
		_Scale.z *= 1.5f;
		_CharPos.transform.localScale = _Scale;
	}

	protected void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Character"))
		{			
			var _BodyCollider = other.GetComponent<BodyCollider>();
			
			if (_BodyCollider == null)
			{
				return;
			}
			
			Unit _Unit = _BodyCollider.GetUnitComponent();
			
			if (_Unit._Type == UnitType.Player)
			{
				// Integer Random.Range(0, 3) gives 0 to 2, so the keys run from Elf_Talk_01 to
				// Elf_Talk_03.
				string _ElfTalk = "Elf_Talk_" + (Random.Range(0, 3) + 1).ToString("00");
				Talk(_ElfTalk);
			}
		}
	}
	
	public void Talk(string Text)
	{
		_TalkUI.GetComponent<TalkUI>().SetText(MyUtil.GetLocalizeTextWithKey(Text));
	}
}
