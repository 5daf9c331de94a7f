/*
 * Builds a comma-separated table of unique point values for weapon, shield and accessory keys and
 * prints it to the console. The values come from five settings of the second MakeNewItemData
 * argument. Update polls the Inspector toggle _Check and clears it before calling Run, so each
 * tick of the toggle produces exactly one table.
 */
using UnityEngine;

// 간지 백분위수를 위해 만든 클래스
public class CustomGanZi : MonoBehaviour
{
	public bool
	_Check;
	
	/// <summary>
	/// After Run these fields hold the last row computed, so the Inspector shows the final
	/// accessory's values.
	/// </summary>
	public string
	_1,
	_25,
	_50,
	_75,
	_100;
	
	void Update ()
	{
		if (_Check)
		{
			_Check = false;
			Run();
		}
	}
	
	void Run()
	{
		string _ResultText = string.Empty;
		
		for (int i = 0; i < 23; i++)
		{
			// The "000000" format pads to six digits, so i 0 gives Weapon_000001 and the last
			// weapon key is Weapon_000023.
			string _KeyValue = "Weapon_" + (i + 1).ToString("000000");
			
			_1 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .01f)).ToString();
			_25 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .25f)).ToString();
			_50 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .5f)).ToString();
			_75 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .75f)).ToString();
			_100 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, 1f)).ToString();
			
			// Each row holds the key and then the results for .01, .25, .5, .75 and 1, in that
			// order.
			string _AppendText = _KeyValue + "," + _1 + "," + _25 + "," + _50 + "," + _75 + "," + _100 + "\n";
			
			_ResultText =_ResultText + _AppendText;
		}
		
		for (int i = 0; i < 20; i++)
		{
			string _KeyValue = "Shield_" + (i + 1).ToString("000000");
			
			_1 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .01f)).ToString();
			_25 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .25f)).ToString();
			_50 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .5f)).ToString();
			_75 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .75f)).ToString();
			_100 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, 1f)).ToString();
			
			string _AppendText = _KeyValue + "," + _1 + "," + _25 + "," + _50 + "," + _75 + "," + _100 + "\n";
			
			_ResultText =_ResultText + _AppendText;
		}
		
		for (int i = 0; i < 12; i++)
		{
			string _KeyValue = "Accessori_" + (i + 1).ToString("000000");
			
			_1 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .01f)).ToString();
			_25 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .25f)).ToString();
			_50 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .5f)).ToString();
			_75 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, .75f)).ToString();
			_100 = MyUtil.GetUniquePointWithItemData(MyUtil.MakeNewItemData(_KeyValue, 1f)).ToString();
			
			string _AppendText = _KeyValue + "," + _1 + "," + _25 + "," + _50 + "," + _75 + "," + _100 + "\n";
			
			_ResultText =_ResultText + _AppendText;
		}
		
		// All 55 rows go out in one print: 23 weapons, 20 shields and 12 accessories.
		print(_ResultText);
	}
}
