using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Places the lobby pet under the "pet_1" child and reports when the free pet period has ended.
/// </summary>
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
		// RemoveAt inside a forward loop skips the element that follows each removed one.
		for (int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
		{
			ObscuredString a = UserMgr.Singleton._EventCodeList[i];
			// This event code marks an ended free pet; it is consumed once so the notice shows
			// only once.
			if (a.Equals((ObscuredString)"pet_Free(0)"))
			{
				base.StartCoroutine("ShowEndFreePetInfo");
				UserMgr.Singleton._EventCodeList.RemoveAt(i);
				UserMgr.Singleton.SaveUserData();
			}
		}
	}

	private IEnumerator ShowEndFreePetInfo()
	{
		// The one-second delay lets the lobby UI build before the notice opens.
		yield return new WaitForSeconds(1f);
		SimpleScript.MakeObjectWithParent("UI/Lobby/EndFreePetUI", MyUtil.GetMainUI(), false);
		yield break;
	}

	public void MakePet()
	{
		// Clears first so calling MakePet again never stacks pets.
		this.ClearPet();
		// An owned pet takes priority over the free pet, and the free-pet button is removed once
		// the pet is owned.
		if (MyUtil.CheckEventCode("pet_1"))
		{
			MakeFreePetBtn componentInChildren = MyUtil.GetMainUI().GetComponentInChildren<MakeFreePetBtn>();
			if (componentInChildren != null)
			{
				UnityEngine.Object.Destroy(componentInChildren.gameObject);
			}
			GameObject gameObject = base._transform.FindChild("pet_1").gameObject;
			GameObject gameObject2 = SimpleScript.MakeObjectWithParent("Pet/RedGon_01", gameObject, false);
			gameObject2.GetComponent<Unit>().SetJustSprite();
		}
		else if (MyUtil.CheckFreePet())
		{
			GameObject gameObject3 = base._transform.FindChild("pet_1").gameObject;
			GameObject gameObject4 = SimpleScript.MakeObjectWithParent("Pet/BlueGon_01", gameObject3, false);
			gameObject4.GetComponent<Unit>().SetJustSprite();
			GameObject gameObject5 = SimpleScript.MakeObjectWithParent("UI/Lobby/FreePetStamina", MyUtil.GetMainUI(), false);
			// The stamina gauge follows the pet's world position on screen.
			gameObject5.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(gameObject3);
		}
	}

	public void ClearPet()
	{
		int childCount = base._transform.childCount;
		// Only the grandchildren are destroyed; the slot children such as "pet_1" are kept for
		// FindChild.
		for (int i = 0; i < childCount; i++)
		{
			NGUITools.DestroyChildren(base._transform.GetChild(i));
		}
	}
}
