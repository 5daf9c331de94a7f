/*
 * Builds the lobby pet when the scene starts. It first consumes any "pet_Free(0)" event code and
 * shows a notice for it one second later. MakePet then clears every child slot and puts a pet into
 * the "pet_1" slot. With the "pet_1" event code it places a red pet and removes any free-pet
 * button. Otherwise, when CheckFreePet passes, it places a blue pet with a stamina gauge that
 * follows the slot.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class PetMgr : MyClass
{
	public static PetMgr Singleton;

	private void Awake()
	{
		PetMgr.Singleton = this;
	}

	private void Start()
	{
		this.CheckEndFreePet();
		this.MakePet();
	}

	private void CheckEndFreePet()
	{
		for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
		{
			ObscuredString _EventCode = UserMgr.Singleton._EventCodeList[i];
			// Each match starts the delayed notice, drops the code from UserMgr's list and saves
			// at once, so the stored data no longer holds it.
			if (_EventCode.Equals((ObscuredString)"pet_Free(0)"))
			{
				base.StartCoroutine("ShowEndFreePetInfo");
				UserMgr.Singleton._EventCodeList.RemoveAt(i);
				UserMgr.Singleton.SaveUserData();
			}
		}
	}

	private IEnumerator ShowEndFreePetInfo()
	{
		yield return new WaitForSeconds(1f);
		SimpleScript.MakeObjectWithParent("UI/Lobby/EndFreePetUI", MyUtil.GetMainUI(), false);
		yield break;
	}

	public void MakePet()
	{
		// Clearing first means repeated MakePet calls leave a single pet in the slot.
		this.ClearPet();
		if (MyUtil.CheckEventCode("pet_1"))
		{
			MakeFreePetBtn _FreePetBtn = MyUtil.GetMainUI().GetComponentInChildren<MakeFreePetBtn>();
			if (_FreePetBtn != null)
			{
				UnityEngine.Object.Destroy(_FreePetBtn.gameObject);
			}
			GameObject _PetSlot = base._transform.FindChild("pet_1").gameObject;
			GameObject _Pet = SimpleScript.MakeObjectWithParent("Pet/RedGon_01", _PetSlot, false);
			_Pet.GetComponent<Unit>().SetJustSprite();
		}
		else if (MyUtil.CheckFreePet())
		{
			GameObject _PetSlot = base._transform.FindChild("pet_1").gameObject;
			GameObject _Pet = SimpleScript.MakeObjectWithParent("Pet/BlueGon_01", _PetSlot, false);
			_Pet.GetComponent<Unit>().SetJustSprite();
			GameObject _StaminaGauge = SimpleScript.MakeObjectWithParent("UI/Lobby/FreePetStamina", MyUtil.GetMainUI(), false);
			_StaminaGauge.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_PetSlot);
		}
	}

	public void ClearPet()
	{
		int childCount = base._transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			NGUITools.DestroyChildren(base._transform.GetChild(i));
		}
	}
}
