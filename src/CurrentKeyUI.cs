/*
 * Shows how many of one fixed item code the inventory holds, as "x" plus a thousands-separated
 * number, on Start or whenever ShowKeyCount is called.
 */
using UnityEngine;

public class CurrentKeyUI : MonoBehaviour
{
	public static CurrentKeyUI Singleton = null;

	public UILabel _KeyCountLabel;

	private string _ItemCode = "Item_000500";

	protected void Awake()
	{
		CurrentKeyUI.Singleton = this;
	}

	private void Start()
	{
		this.ShowKeyCount();
	}

	public void ShowKeyCount()
	{
		this._KeyCountLabel.text = "x" + MyUtil.GetItemCountFromInventory(this._ItemCode).ToString("n0");
	}
}
