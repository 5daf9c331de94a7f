/*
 * Labels each slot with its 1-based position among its siblings, so the third child shows "3.".
 */
using UnityEngine;

public class MiniGameSlot : MonoBehaviour {

	public UILabel _NumLabel = null;
	
	void Start()
	{
		_NumLabel.text = ( transform.GetSiblingIndex() + 1 ).ToString() + ".";
	}
}
