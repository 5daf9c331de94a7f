/*
 * Shows a speech bubble over this object at random intervals with a randomly picked localized
 * line. Start fixes the Master line count and starts an endless coroutine. The coroutine creates
 * one bubble under the lobby effect layer on first use and reuses it for every later line.
 */
using UnityEngine;
using System.Collections;

public class AutoTalk : MyClass{

    GameObject _TalkObj;
    public TalkType _Type;
    /// <summary>
    /// Keys run from 1 to this count, because the integer Random.Range excludes its upper bound.
    /// For example, a count of 12 gives keys 1 to 12.
    /// </summary>
    int _TalkDataCount = 0;

	float _Time;

    void Start()
    {
        // The count is read only here, so a type set through SetType after Start does not reload
        // it. Other types depend on SetTalkDataCount.
        if(_Type == TalkType.Master)
        {
            _TalkDataCount = MyUtil.GetTalkDBCount("Master_Talk_");
        }
        StartCoroutine("TalkStart");
    }

    public void SetType(TalkType Type)
    {
        _Type = Type;
    }

    public void SetTalkDataCount(int sender)
    {
        _TalkDataCount = sender;
    }

    IEnumerator TalkStart()
    {
        while (true)
        {
            // _Time is 0 only on the first pass. So only the first line has a one-in-five chance
            // to appear after a single frame; later lines always wait 4 to 15 seconds.
            if (_Time == 0)
            {
                _Time = Random.Range(4.0f, 15.0f);
                if (Random.Range(0, 5) == 0)
                {
                    yield return null;
                }
                else
                {
                    yield return new WaitForSeconds(_Time);
                }
            }
            else
            {
                _Time = Random.Range(4.0f, 15.0f);
                yield return new WaitForSeconds(_Time);
            }
			
			if(_TalkObj == null)
			{
				_TalkObj = SimpleScript.MakeObjectWithParent("UI/TalkUI", LobbyMainUI.Singleton._EffectUI);
			}
			_TalkObj.SetActive(true);
            string _TalkStr = string.Empty;
            if (_Type == TalkType.Master)
            {
                _TalkStr = string.Format("TalkDB/Master_Talk_{0}", Random.Range(0, _TalkDataCount)+1);
            }
            else if (_Type == TalkType.People)
            {
                _TalkStr = string.Format("TalkDB/People_Talk_{0}", Random.Range(0, _TalkDataCount) + 1);
            }

			_TalkObj.GetComponent<TalkUI>().SetText(MyUtil.GetLocalizeTextWithKey(_TalkStr));

            SetWorldPostionToUIScreenScript _SetWorldPostionToUIScreenScript = _TalkObj.GetComponent<SetWorldPostionToUIScreenScript>();
			_SetWorldPostionToUIScreenScript.SetTarget(this._gameObject);
			_SetWorldPostionToUIScreenScript.AddPos = new Vector3(0.0f, 150.0f, 0.0f);
		}
        
    }

	/// <summary>
	/// The bubble is parented to the lobby effect layer, not to this object, so it must be
	/// destroyed here.
	/// </summary>
	void OnDestroy()
	{
        if(_TalkObj != null)
        {
            Destroy(_TalkObj);
        }
	}
}
