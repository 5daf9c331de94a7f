/*
 * Shows the free pet's stamina, read from an event code that contains "pet_Free" and a value in
 * parentheses. Once per second it checks whether the free pet is gone. When it is, a pet is made,
 * the lobby shows its make button, and this widget destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreePetStamina : MonoBehaviour
{
    public UIProgressBar _Progress;
    public UILabel _Value;

    void Start()
    {
        ShowStamina();
        StartCoroutine("CheckStaminaZero");
    }

    void ShowStamina()
    {
        for (int i = 0, Count = UserMgr.Singleton._EventCodeList.Count; i < Count; ++i)
        {
            string _EventCode = UserMgr.Singleton._EventCodeList[i];

            if (SimpleScript.FindString(_EventCode, "pet_Free"))
            {
                // For a code like "pet_Free(7)", splitting on '(' and removing ')' gives 7, shown
                // as (7/max).
                string[] _SplitText = _EventCode.Split('(');
                string _Stamina = _SplitText[1];

                int _IntPoint = int.Parse(_Stamina.Replace(")", string.Empty));
                int _MaxPoint = MyUtil.GetConfigDB()._Free_Pet_MaxValue;

                // The float cast keeps the bar fraction from truncating to 0.
                _Progress.value = _IntPoint / ((float)_MaxPoint);
                _Value.text = string.Format("({0}/{1})", _IntPoint.ToString(), _MaxPoint.ToString());
            }
        }
    }

    IEnumerator CheckStaminaZero()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            bool _HasPet = MyUtil.CheckFreePet();

            if (_HasPet == false)
            {
                PetMgr.Singleton.MakePet();
                LobbyMainUI.Singleton.ShowMakeFreePetBtn();
                Destroy(this.gameObject);
            }
        }
    }
}
