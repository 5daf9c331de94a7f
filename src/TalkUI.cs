/*
 * Displays a speech bubble that retypes each new text from the beginning, keeps its background 10
 * units taller than the label every frame, and hides six seconds after the latest text.
 */
using UnityEngine;
using System.Collections;

public class TalkUI : MyClass {

    public UILabel _TextLabel;
    public UISprite _TextSprite;

    public TypewriterEffect _TE;
    public GameObject _UI;
    
	void Awake () {
	
	}

    public void SetText(string Text)
    {
        if(_UI.activeSelf == false)
        {
            _UI.SetActive(true);
        }

        _TextLabel.text = Text;
        _TE.ResetToBeginning();
        StopCoroutine("AutoHide");
        StartCoroutine("AutoHide");
    }
    
    void Update () {
        _TextSprite.height = _TextLabel.height + 10;
	}

    IEnumerator AutoHide()
    {
        yield return new WaitForSeconds(6.0f);
        _UI.SetActive(false);
    }
}
