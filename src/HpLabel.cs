/*
 * Writes a localized "HP +amount" line and makes the label follow the healed character's screen
 * position.
 */
using UnityEngine;

public class HpLabel : MyClass
{
	public UILabel _Text;
	public void SetHpText(int HealValue, GameObject MyChar)
	{
		_Text.text = string.Format("{0} +{1}", MyUtil.GetLocalizeTextWithKey("HP"), HealValue);
		_gameObject.GetComponent<SetWorldPostionToUIScreenScript> ().SetTarget(MyChar);
	}
}
