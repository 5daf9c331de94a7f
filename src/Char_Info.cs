/*
 * Drives a unit's overhead HP widget. After SetTarget, ReloadHp copies the target's HP into the
 * bar and the number label, while the other calls set the name, league title, sprite skin and
 * placement. Hide and UnHide change visibility through scale and leave the object active.
 */
using UnityEngine;

public class Char_Info : MyClass
{
    public UIProgressBar _UIProgress;
    public UILabel _HpLabel;
    public UILabel _MaxHpLabel;
    public Unit _Target;
    public UISprite[] _HpSprite;
    public UILabel _Name;
	public GameObject _UI;

	public void SetHpSprite(string SpriteName)
	{
		// The name "None" hides the child "UI" instead of reskinning the bar.
		if (SpriteName.Equals("None"))
		{
			_transform.FindChild("UI").gameObject.SetActive(false);
			return;
		}
       for(int i = 0; i < _HpSprite.Length;++i)
       {
            _HpSprite[i].spriteName = SpriteName;
       }
    }

	public void SetName(string Name)
	{
		_Name.text = Name;
	}

    public void SetTitile(int TitleCode)
    {
		_UI.transform.FindChild ("Title").GetComponent<UILabel> ().text = MyUtil.GetLeagueTitle (TitleCode);
    }

    
    public void SetTarget(Unit sender)
    {
        _Target = sender;
    }

	public void SetHpUIPosition(Transform HpUIPos)
	{
		if (HpUIPos == null)
			return;
		// The world position takes this transform's local x, a height of the anchor's local z
		// squared times 0.8, and that z; z = 2 gives a height of 3.2.
		_UI.transform.position = new Vector3 (_transform.localPosition.x, HpUIPos.localPosition.z*HpUIPos.localPosition.z*0.8f, HpUIPos.localPosition.z);
	}

    public void HideHpLabel()
    {
        if (_HpLabel != null)
        {
            _HpLabel.gameObject.SetActive(false);
        }
    }

    public void ReloadHp()
    {
        if (_Target != null)
        {
            // Both widgets are required; if either is missing, nothing updates.
            if(_HpLabel == null || _UIProgress == null)
            {
                return;
            }
            _UIProgress.value = (float)_Target._CharData._HP / MyUtil.GetMaxHP(_Target._CharData);
            _HpLabel.text = _Target._CharData._HP.ToString("n0");
        }
    }

    public void Hide()
    {
        _transform.localScale = Vector3.zero;
    }

    public void UnHide()
    {
        _transform.localScale = Vector3.one;
    }

    public void Die()
    {
        Destroy(gameObject);
    }
}
