/*
 * Shows the illustration for a character code by activating the child of _CharList with that name.
 * If the player's character list has no entry with that base code, the picture is greyed out and a
 * "not owned" marker appears. If no child has that name, a "no illustration" panel replaces the
 * picture and name.
 */
using UnityEngine;

public class IllustUI : MonoBehaviour
{
    public Material _GrayscaleMat;

    public GameObject _CharList;
    public UILabel _NameLabel;
    public GameObject _NoIllust;
    public GameObject _NoHave;

    string _CharCode;

    public void SetCharCode(string CharCode)
    {
        _CharCode = CharCode;

        // Hides every illustration first, so only the matched one ends up visible.
        SimpleScript.AllHideChildren(_CharList.transform);

        Transform _CharTransform = _CharList.transform.FindChild(CharCode);

        if (_CharTransform == null)
        {
            _NoHave.SetActive(false);
            _NoIllust.SetActive(true);
            _NameLabel.gameObject.SetActive(false);
        }
        else
        {
            _NoHave.SetActive(false);
            _NoIllust.SetActive(false);

            _CharTransform.gameObject.SetActive(true);

            _NameLabel.text = MyUtil.GetLocalizeTextWithKey("Name_" + CharCode);

            if (CheckHave() == false)
            {
                // The grayscale material and gray tint are set on that child and nothing here
                // restores them.
                _CharTransform.GetComponent<UISprite>().material = _GrayscaleMat;
                _CharTransform.GetComponent<UISprite>().color = Color.gray;
                _NoHave.SetActive(true);
            }
        }
    }

    bool CheckHave()
    {
        // Linear search comparing each owned character's base code with the stored code.
        for (int i = 0, Count = UserMgr.Singleton._CharList.Count; i < Count; ++i)
        {
            CharData _CharData = UserMgr.Singleton._CharList[i];
            if(_CharData._CharBaseCode.Equals(_CharCode))
            {
                return true;
            }
        }

        return false;
    }

    public void DestroyUI()
    {
        Destroy(this.gameObject);
    }
}
