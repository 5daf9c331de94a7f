/*
 * Prices and sells three more inventory slots for (slots / 3 − 3) × 2 + 5 cash, capped at 20; 30
 * slots cost 19. The price is set once in Start. After payment, the slot count grows by 3 and the
 * parent inventory rebuilds its slots.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemSlotLock : MonoBehaviour 
{
	public ObscuredInt _CashCost; 
	public UILabel _CostLabel; 

	void Start() 
	{ 
		SetCost(); 
		SetCostLabel(); 
	}

	void SetCost() 
	{ 
		_CashCost = ((int)UserMgr.Singleton._CurrentInventorySlotCount / 3 - 3) * 2 + 5; 
		_CashCost = Mathf.Min((int)_CashCost, 20); 
	}
	void SetCostLabel() { _CostLabel.text = _CashCost.ToString("n0"); } 

	public void UnlockItemSlot()
	{ 
		if(!UserMgr.Singleton.SubCash((int)_CashCost))
		{ 
			return; 
		}

		UserMgr.Singleton._CurrentInventorySlotCount += 3;  
        MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "AddInvenSlot"); // 인벤토리 슬롯이 3개 추가되었습니다. 
		GetComponentInParent<MyInventoryUI>().MakeItemSlot(); 
	}
}
