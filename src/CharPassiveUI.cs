/*
 * Fills a stat panel from a character's passive data. The level, HP and unique point rows always
 * get text. Every other stat row is shown only when its value is nonzero and hidden otherwise.
 * Rows are found by child path under this object, and a final UIGrid.Reposition packs the visible
 * rows so hidden ones leave no gaps.
 */
using UnityEngine;

public class CharPassiveUI : MonoBehaviour
{
    public void SetCharData(CharData CharData)
    {
        Passive _Data = CharData._PassiveData;


		// The level row is optional: its label is written only if the path exists.
		UILabel _LevelValue = GetDetailUILabel("Lv/Value");
		if(_LevelValue != null)
		{
			_LevelValue.text = "Lv. " + CharData._Level.ToString();
		}

        // HP shows the max value, with the bonus appended when there is one. For example, 1200 and
        // 300 give "1,200(+ 300)" under an English culture.
        string IncMaxHPString = string.Empty;
        if (_Data._IncMaxHP != 0)
        {
            IncMaxHPString = "(+ " + _Data._IncMaxHP.ToString("n0") + ")";
        }
        GetDetailUILabel("HP/Value").text = CharData._PassiveData._MaxHP.ToString("n0") + IncMaxHPString;
        // One decimal in the invariant culture makes the separator always '.', which both Split
        // calls rely on. For example, 12.34 becomes "12.3", shown as "12." here and "3" in the
        // child Point label.
        string _UniquePoint = MyUtil.GetCurrentCharDataUniquePoint().ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        GetDetailUILabel("UniquePoint/Value").text = _UniquePoint.Split('.')[0] + ".";
        GetDetailUILabel("UniquePoint/Value").transform.FindChild("Point").GetComponent<UILabel>().text = _UniquePoint.Split('.')[1];
        

        if (_Data._ATKSpeed != 0)
        {
            GetDetailGameObject("ATKSpeed").SetActive(true);
            // The displayed speed is clamped to at least 0.5, so a stored 0.3 reads "0.5".
            float ATKSpeed = (float)_Data._ATKSpeed;
            ATKSpeed = System.Math.Max(ATKSpeed, 0.5f);
            GetDetailUILabel("ATKSpeed/Value").text = ATKSpeed.ToString("0.0");
        }
        else
        {
            GetDetailGameObject("ATKSpeed").SetActive(false);
        }

        if (_Data._ATK != 0)
        {
            GetDetailGameObject("ATK").SetActive(true);
            GetDetailUILabel("ATK/Value").text = _Data._ATK.ToString("n0");
        }
        else
        {
            GetDetailGameObject("ATK").SetActive(false);
        }

        if (_Data._IncATK != 0)
        {
            GetDetailGameObject("IncATK").SetActive(true);
            GetDetailUILabel("IncATK/Value").text = _Data._IncATK.ToString("n0");
        }
        else
        {
            GetDetailGameObject("IncATK").SetActive(false);
        }

        if (_Data._IncDEF != 0)
        {
            GetDetailGameObject("IncDEF").SetActive(true);
            GetDetailUILabel("IncDEF/Value").text = _Data._IncDEF.ToString("n0");
        }
        else
        {
            GetDetailGameObject("IncDEF").SetActive(false);
        }

        // Percentage stats get one decimal plus "%", so 12 reads "12.0%"; count-style stats use
        // "n0" with group separators.
        if (_Data._CRI != 0)
        {
            GetDetailGameObject("CRI").SetActive(true);
            GetDetailUILabel("CRI/Value").text = _Data._CRI.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("CRI").SetActive(false);
        }

        if (_Data._IncCRIDamage != 0)
        {
            GetDetailGameObject("IncCRIDamage").SetActive(true);
            GetDetailUILabel("IncCRIDamage/Value").text = _Data._IncCRIDamage.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("IncCRIDamage").SetActive(false);
        }

        if (_Data._DecBulletDamage != 0)
        {
            GetDetailGameObject("DecBulletDamage").SetActive(true);
            GetDetailUILabel("DecBulletDamage/Value").text = _Data._DecBulletDamage.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("DecBulletDamage").SetActive(false);
        }

        if (_Data._DEF != 0)
        {
            GetDetailGameObject("DEF").SetActive(true);
            GetDetailUILabel("DEF/Value").text = _Data._DEF.ToString("n0");
        }
        else
        {
            GetDetailGameObject("DEF").SetActive(false);
        }

        if (_Data._DoubleDamage != 0)
        {
            GetDetailGameObject("DoubleDamage").SetActive(true);
            GetDetailUILabel("DoubleDamage/Value").text = _Data._DoubleDamage.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("DoubleDamage").SetActive(false);
        }

        if (_Data._BossAddDamage != 0)
        {
            GetDetailGameObject("BossAddDamage").SetActive(true);
            GetDetailUILabel("BossAddDamage/Value").text = _Data._BossAddDamage.ToString("n0");
        }
        else
        {
            GetDetailGameObject("BossAddDamage").SetActive(false);
        }

        if (_Data._IncCoin != 0)
        {
            GetDetailGameObject("IncCoin").SetActive(true);
            GetDetailUILabel("IncCoin/Value").text = _Data._IncCoin.ToString("0.0")+"%";
        }
        else
        {
            GetDetailGameObject("IncCoin").SetActive(false);
        }

        // The max-HP bonus appears twice: as the suffix on the HP row and as its own row here.
        if (_Data._IncMaxHP != 0)
        {
            GetDetailGameObject("IncMaxHP").SetActive(true);
            GetDetailUILabel("IncMaxHP/Value").text = _Data._IncMaxHP.ToString("n0");
        }
        else
        {
            GetDetailGameObject("IncMaxHP").SetActive(false);
        }


        if (_Data._Miss != 0)
        {
            GetDetailGameObject("Miss").SetActive(true);
            GetDetailUILabel("Miss/Value").text = _Data._Miss.ToString("0.0")+"%";
        }
        else
        {
            GetDetailGameObject("Miss").SetActive(false);
        }

        if (_Data._Penetration != 0)
        {
            GetDetailGameObject("Penetration").SetActive(true);
            GetDetailUILabel("Penetration/Value").text = _Data._Penetration.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("Penetration").SetActive(false);
        }


        if (_Data._IncMoveSpeed != 0)
        {
            GetDetailGameObject("IncMoveSpeed").SetActive(true);
            GetDetailUILabel("IncMoveSpeed/Value").text = _Data._IncMoveSpeed.ToString("0.0") + "%";
        }
        else
        {
            GetDetailGameObject("IncMoveSpeed").SetActive(false);
        }

        if (_Data._IncSkillLv != 0)
        {
            GetDetailGameObject("IncSkillLv").SetActive(true);
            // The skill level bonus is shown as a level, so 2 reads "Lv.2".
            GetDetailUILabel("IncSkillLv/Value").text ="Lv." + _Data._IncSkillLv.ToString("n0");
        }
        else
        {
            GetDetailGameObject("IncSkillLv").SetActive(false);
        }

        // Runs after every row's active state is set, so the grid lays out only the rows now
        // visible.
        this.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Both lookups take a slash-separated child path relative to this object and return null when
	/// no child matches. Apart from the level row, callers use the result directly.
	/// </summary>
	GameObject GetDetailGameObject (string Path)
	{
		Transform _Transform = this.transform.FindChild (Path);
		if (_Transform != null) {
			return _Transform.gameObject;		
		}
		return null;
	}

	UILabel GetDetailUILabel (string Path)
	{
		Transform _Transform = this.transform.FindChild (Path);
		if (_Transform != null) {
			return _Transform.GetComponent<UILabel> ();		
		}
		return null;
	}
}
