/*
 * Shows a random localized line from _MasterText, either in the child Shout bubble or in a new
 * TalkUI under the EffectUI object that follows this one. _MasterText must have at least one
 * entry.
 */
using UnityEngine;

public class Master : MyClass
{
    public string[] _MasterText;

    GameObject _ShoutObj;

    GameObject _EffectUI;
    GameObject _TalkObj;

    void Awake()
    {
        _ShoutObj = transform.FindChild("Shout").gameObject;
    }

    public void Shout()
    {
        _ShoutObj.SetActive(true);

        string Text = _MasterText[Random.Range(0, _MasterText.Length)];
        _ShoutObj.GetComponent<CharShout>().SetText(MyUtil.GetLocalizeTextWithKey(Text));

        if (_transform.localScale.x < 0)
        {
            // A child x scale of -1 under a mirrored parent makes the bubble's world scale
            // positive again.
            _ShoutObj.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            _ShoutObj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void Talk()
    {
        string Text = _MasterText[Random.Range(0, _MasterText.Length)];

        if (_EffectUI == null)
        {
            // The EffectUI object is found by tag once and then cached.
            _EffectUI = GameObject.FindWithTag("EffectUI");
        }

        // Each call spawns a new TalkUI. Only the latest is remembered, so HideTalk hides that one
        // alone.
        _TalkObj = SimpleScript.MakeObjectWithParent("UI/TalkUI", _EffectUI);
        _TalkObj.SetActive(true);
        _TalkObj.GetComponent<TalkUI>().SetText(MyUtil.GetLocalizeTextWithKey(Text));

        _TalkObj.GetComponent<SetWorldPostionToUIScreenScript>().SetTarget(_gameObject);
        _TalkObj.GetComponent<SetWorldPostionToUIScreenScript>().AddPos = new Vector3(0, 150, 0);
    }

    public void HideTalk()
    {
        if (_TalkObj != null)
            _TalkObj.SetActive(false);
    }
}
