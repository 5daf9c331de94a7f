/*
 * Start copies the main text into each stroke TextMesh once. SetText later updates only the main
 * text.
 */
using UnityEngine;

public class CharShout : MonoBehaviour {
	public TextMesh _MainText;
	public TextMesh[] _StrokeTextList;

	bool _SetStroke;

	void Start() {
		if (!_SetStroke) {
			_SetStroke = true;
			for (int i = 0; i < _StrokeTextList.Length; i++) {
				_StrokeTextList[i].text = _MainText.text;
			}
		}
	}

	public void SetText(string Text) {
		_MainText.text = Text;
	}
}
